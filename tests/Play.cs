using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One game as the host runs it: a save file of its own, the scenes, the typed actions.
public sealed class Play : IDisposable
{
    /// <summary>
    /// A fresh file per game keeps saves from leaking between tests.
    /// </summary>
    readonly string m_Prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");
    public Commands Host;
    public string Boot;

    // _save writes saved data before the boot, as an earlier session would have
    public Play(Action _save = null, int _seed = 1)
    {
        if (_save != null)
        {
            // Point the static prefs path at this game's file before _save runs, so the saved data
            // lands where Boot reads it.
            PlayerPrefs.FilePath = m_Prefs;
            _save();
        }
        Restart(_seed);
    }

    /// <summary>
    /// Reboots from the same prefs file, so data saved earlier survives the restart.
    /// </summary>
    public void Restart(int _seed = 1)
    {
        Host = Commands.Boot(m_Prefs, _seed);
        Boot = Host.Flush();
    }

    public string Do(params string[] _lines)
    {
        string output = "";
        foreach (string line in _lines) { output += Host.Run(line); }
        return output;
    }

    public static void Save(LOCAL_DATA _key, object _data)
    {
        PlayerPrefs.SetString(_key.ToString(), JsonUtility.ToJson(_data));
    }

    public void Dispose()
    {
        EngineLoop.Reset();
        File.Delete(m_Prefs);
    }
}
