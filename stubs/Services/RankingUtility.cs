// Stand-in for the ranking service (Google Play Games leaderboards and achievements). Plain: no
// sign-in and no server; what is reported is kept in memory, and the Show calls print it.
using System.Collections.Generic;
using UnityEngine;

public static class RankingUtility
{
    static Dictionary<ACHIEVEMENT, float> s_Progress = new Dictionary<ACHIEVEMENT, float>();
    static Dictionary<string, long> s_Boards = new Dictionary<string, long>();

    public static void ReportProgress(ACHIEVEMENT _achievement, float _progress)
    {
        s_Progress[_achievement] = _progress;
    }

    public static void ReportScore()
    {
        s_Boards["Highscore"] = LocalDataMgr.I.m_RankingData.Highscore;
        s_Boards["Voyage Highscore"] = LocalDataMgr.I.m_RankingData.HighYoyageScore;
    }

    public static void ShowLeaderboardUI()
    {
        List<string> _lines = new List<string>();
        foreach (KeyValuePair<string, long> _board in s_Boards)
        {
            _lines.Add(_board.Key + " " + _board.Value);
        }
        Print("leaderboards", _lines);
    }

    public static void ShowAchievementsUI()
    {
        List<string> _lines = new List<string>();
        foreach (KeyValuePair<ACHIEVEMENT, float> _progress in s_Progress)
        {
            _lines.Add(_progress.Key + " " + Mathf.Min(_progress.Value * 100f, 100f).ToString("0") + "%");
        }
        Print("achievements", _lines);
    }

    static void Print(string _title, List<string> _lines)
    {
        Debug.Log("[Ranking] " + _title + ": " + (_lines.Count > 0 ? string.Join(", ", _lines) : "nothing reported"));
    }
}
