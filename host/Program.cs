using System;
using System.IO;
using UnityEngine;

// The start: builds the scenes as Unity would load them, boots into Scene_GameStart and reads the player's
// typed actions from standard input (see README.md for the command list).
public static class Program
{
    public static int Main(string[] _args)
    {
        string prefs = "save.prefs.json";
        int seed = Environment.TickCount;
        for (int i = 0; i + 1 < _args.Length; i++)
        {
            if (_args[i] == "--prefs") { prefs = _args[i + 1]; }
            if (_args[i] == "--seed") { seed = int.Parse(_args[i + 1]); }
        }

        TextWriter stdout = Console.Out;
        Commands commands = Commands.Boot(prefs, seed);
        stdout.Write(commands.Flush());

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "quit") { break; }
            stdout.WriteLine("> " + line);
            stdout.Write(commands.Run(line));
            stdout.Flush();
        }
        return 0;
    }
}
