/*
 * Singleton kept across scenes holding the current sortie's choices, the user settings and
 * play-time bookkeeping. Settings load from PlayerPrefs once in Awake, and each toggle writes its
 * new value back at once. Upgrade levels live in PlayerPrefs under keys built from enum names,
 * while cash goes through LocalDataMgr's GameData, saved on every change.
 */
using UnityEngine;

public class GameArchive : MonoBehaviour
{
    public static GameArchive I { get; private set; }

    public Sprite[] m_WeaponSprite;
    public PaletteData[] m_PaletteArray;

    // 広告とプレイ時間
    public int m_InterAdCount;
    public float m_InterAdTimer;
    public float m_GamingTimer;
    float m_GiftTimer;

    // 今回の出撃
    MODE m_Mode;
    DIFFICULTY m_Difficulty;
    SHIP_TYPE m_ShipType;
    RANDOM_SUPPORT m_Support;

    // 設定
    REGION m_Region;
    FRAMERATE m_TargetFps;
    QUALITY_LEVEL m_Quality;
    bool m_VisibleEffect;

    void Awake()
    {
        if (I != null)
        {
            Destroy(gameObject);
            return;
        }
        I = this;
        DontDestroyOnLoad(gameObject);
        LoadPrefs();
    }

    public void LoadPrefs()
    {
        // Defaults when nothing is stored: Japanese region only when the system language is
        // Japanese, 60 FPS, high quality, effects shown, gift timer 0.
        REGION defaultRegion = Application.systemLanguage == SystemLanguage.Japanese ? REGION.JAPANESE : REGION.ENGLISH;
        m_Region = (REGION)PlayerPrefs.GetInt("Region", (int)defaultRegion);
        m_TargetFps = (FRAMERATE)PlayerPrefs.GetInt("TargetFps", (int)FRAMERATE.FPS_60);
        m_Quality = (QUALITY_LEVEL)PlayerPrefs.GetInt("Quality", (int)QUALITY_LEVEL.LEVEL_HIGH);
        m_VisibleEffect = PlayerPrefs.GetInt("VisibleEffect", 1) == 1;
        m_GiftTimer = PlayerPrefs.GetFloat("GiftTimer", 0f);
        Application.targetFrameRate = m_TargetFps == FRAMERATE.FPS_60 ? 60 : 30;
        SetResolution();
    }

    void SavePref(string _key, int _value)
    {
        PlayerPrefs.SetInt(_key, _value);
        PlayerPrefs.Save();
    }

    public void SetMode(MODE _mode) { m_Mode = _mode; }
    public bool IsModeVoyage { get { return m_Mode == MODE.Voyage; } }

    public void SetDifficulty(DIFFICULTY _difficulty) { m_Difficulty = _difficulty; }
    public DIFFICULTY CurrentDifficulty { get { return m_Difficulty; } }

    public void SetShipType(SHIP_TYPE _type) { m_ShipType = _type; }
    public SHIP_TYPE CurrentShipType { get { return m_ShipType; } }

    public void SetRandomSupport(int _support) { m_Support = (RANDOM_SUPPORT)_support; }
    public RANDOM_SUPPORT CurrentSupport { get { return m_Support; } }

    /// <summary>
    /// Built from enum names: Weapon, Laser, 2, None, None gives Upgrade_Weapon_Laser_2_None_None;
    /// renaming an enum member changes the key, so its stored level then reads as 0.
    /// </summary>
    string UpgradeKey(UPGRADE _type, WEAPON_TYPE _weaponType, int _element, UPGRADE_SHIP _ship, UPGRADE_BOMB _bomb)
    {
        return "Upgrade_" + _type + "_" + _weaponType + "_" + _element + "_" + _ship + "_" + _bomb;
    }

    public int GetUpgradeLv(UPGRADE _type, WEAPON_TYPE _weaponType, int _element, UPGRADE_SHIP _ship, UPGRADE_BOMB _bomb)
    {
        return PlayerPrefs.GetInt(UpgradeKey(_type, _weaponType, _element, _ship, _bomb), 0);
    }

    /// <summary>
    /// Each call raises the stored level by one and saves PlayerPrefs immediately.
    /// </summary>
    public void UpgradeLv(UPGRADE _type, WEAPON_TYPE _weaponType, int _element, UPGRADE_SHIP _ship, UPGRADE_BOMB _bomb)
    {
        int lv = GetUpgradeLv(_type, _weaponType, _element, _ship, _bomb);
        SavePref(UpgradeKey(_type, _weaponType, _element, _ship, _bomb), lv + 1);
    }

    // 正の値で入金、負の値で支払い
    public void GetLostCash(int _value)
    {
        // Clamped to 0..CASH_MAX, so 100 cash minus 300 leaves 0.
        LocalDataMgr.I.m_GameData.m_Cash = Mathf.Clamp(LocalDataMgr.I.m_GameData.m_Cash + _value, 0, CommonDefine.CASH_MAX);
        LocalDataMgr.I.Save(LOCAL_DATA.GameData);
    }

    // プレイ時間を広告タイマーとギフトタイマーへ移す
    public void ResetGameTimer()
    {
        // The ad timer lives only in memory; the gift timer is also written to PlayerPrefs so it
        // survives restarts.
        m_InterAdTimer += m_GamingTimer;
        m_GiftTimer += m_GamingTimer;
        m_GamingTimer = 0f;
        if (m_GiftTimer >= CommonDefine.NEED_GIFT_TIME)
        {
            // Reaching NEED_GIFT_TIME grants a gift and resets to 0, dropping any time beyond it.
            m_GiftTimer = 0f;
            LocalDataMgr.I.m_GameData.m_HaveGift = true;
            LocalDataMgr.I.Save(LOCAL_DATA.GameData);
        }
        PlayerPrefs.SetFloat("GiftTimer", m_GiftTimer);
        PlayerPrefs.Save();
    }

    public REGION RegionCode { get { return m_Region; } }

    public bool RegionIsJapan()
    {
        return m_Region == REGION.JAPANESE;
    }

    public void ChangeLanguageSetting()
    {
        m_Region = m_Region == REGION.JAPANESE ? REGION.ENGLISH : REGION.JAPANESE;
        SavePref("Region", (int)m_Region);
    }

    public FRAMERATE CurrentTargetFps { get { return m_TargetFps; } }

    public void ChangeFPS()
    {
        m_TargetFps = m_TargetFps == FRAMERATE.FPS_60 ? FRAMERATE.FPS_30 : FRAMERATE.FPS_60;
        // Applied to Application.targetFrameRate at once as well as saved.
        Application.targetFrameRate = m_TargetFps == FRAMERATE.FPS_60 ? 60 : 30;
        SavePref("TargetFps", (int)m_TargetFps);
    }

    public QUALITY_LEVEL CurrentQuality { get { return m_Quality; } }

    /// <summary>
    /// Stores and saves the level only; the screen size follows when SetResolution runs, as
    /// LoadPrefs does at start.
    /// </summary>
    public void ChangeQuality()
    {
        m_Quality = m_Quality == QUALITY_LEVEL.LEVEL_HIGH ? QUALITY_LEVEL.LEVEL_LOW : QUALITY_LEVEL.LEVEL_HIGH;
        SavePref("Quality", (int)m_Quality);
    }

    public bool VisibleEffect { get { return m_VisibleEffect; } }

    public void ChangeEffectSetting()
    {
        m_VisibleEffect = !m_VisibleEffect;
        SavePref("VisibleEffect", m_VisibleEffect ? 1 : 0);
    }

    public void SetResolution()
    {
        if (m_Quality == QUALITY_LEVEL.LEVEL_HIGH)
        {
            Screen.SetResolution(1920, 1080, true);
        }
        else
        {
            Screen.SetResolution(1280, 720, true);
        }
    }
}
