/*
 * Singleton kept across scenes holding three save blocks, each stored in PlayerPrefs as JSON under
 * its LOCAL_DATA name. Awake loads all three; callers change fields in memory and then call Save
 * with the block to write.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LocalDataMgr : MonoBehaviour
{
    /// <summary>
    /// Field names are the JSON keys, so renaming one loses its stored value on the next load.
    /// </summary>
    [Serializable]
    public class GameData
    {
        public int m_Cash;
        public int m_ShipUnlockLv = 1;   // CommonDefine.GetNextUnlockExp: Lv0 has no span (0 → 0) and would stall the result's exp bar
        public int m_CurrentPaletteNo;
        public bool m_HaveGift;
        public int m_CountGift;
        public int m_UpgradeNum;
        public int m_SumUpgradeCost;
        public int m_KillBossNum;
        public int m_RescueNum;
        public int m_Exp;
        public List<int> m_SelectedMusicList = new List<int>();
    }

    [Serializable]
    public class TutorialData
    {
        public bool m_TutoDock;
        public bool m_TutoMain;
        public bool m_TutoRescue;
        public bool m_TutoTreasure;
    }

    [Serializable]
    public class RankingData
    {
        public int Highscore;
        public int HighYoyageScore;
        public int SurvivePlanet;
    }

    public static LocalDataMgr I { get; private set; }

    public GameData m_GameData;
    public TutorialData m_TutorialData;
    public RankingData m_RankingData;

    void Awake()
    {
        if (I != null)
        {
            Destroy(gameObject);
            return;
        }
        I = this;
        DontDestroyOnLoad(gameObject);

        m_GameData = Load<GameData>(LOCAL_DATA.GameData);
        m_TutorialData = Load<TutorialData>(LOCAL_DATA.TutorialData);
        m_RankingData = Load<RankingData>(LOCAL_DATA.RankingData);
    }

    /// <summary>
    /// A missing key yields a fresh object with its field defaults, as on first run or after
    /// DeleteAllLocalData.
    /// </summary>
    T Load<T>(LOCAL_DATA _type) where T : new()
    {
        string key = _type.ToString();
        if (!PlayerPrefs.HasKey(key))
        {
            return new T();
        }
        return JsonUtility.FromJson<T>(PlayerPrefs.GetString(key));
    }

    public void Save(LOCAL_DATA _type)
    {
        // GameData is the fallback, so any LOCAL_DATA value the switch does not name writes
        // GameData.
        object data = m_GameData;
        switch (_type)
        {
            case LOCAL_DATA.TutorialData:
                data = m_TutorialData;
                break;
            case LOCAL_DATA.RankingData:
                data = m_RankingData;
                break;
        }
        PlayerPrefs.SetString(_type.ToString(), JsonUtility.ToJson(data));
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Only these three keys are removed; settings, upgrade levels and the gift timer stay in
    /// PlayerPrefs, and the fresh objects in memory are what later reads see.
    /// </summary>
    public void DeleteAllLocalData()
    {
        m_GameData = new GameData();
        m_TutorialData = new TutorialData();
        m_RankingData = new RankingData();
        PlayerPrefs.DeleteKey(LOCAL_DATA.GameData.ToString());
        PlayerPrefs.DeleteKey(LOCAL_DATA.TutorialData.ToString());
        PlayerPrefs.DeleteKey(LOCAL_DATA.RankingData.ToString());
        PlayerPrefs.Save();
    }
}
