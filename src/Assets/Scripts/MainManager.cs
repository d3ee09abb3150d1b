/*
 * Holds the per-run gameplay state of a Unity shooter as a scene singleton reached through I.
 * InitMain resets scores and cash, reads upgrade levels into per-weapon rate, value and damage
 * tables, builds the bullet and money pools, and applies the run's random support and ship layout.
 * Equipped weapons sit on a square grid whose centre cell holds the main gun: RcvSetWeapon fills a
 * cell, FuncBreakWeapon clears one, and each change rebuilds the placement slots and the equipped
 * count. UpdateTimer, called from outside, counts the stage down, checks enemy spawns and moves
 * MainFlow on. Kills, contacts, bombs, misses, drones and stage items all pass through here and
 * share flags such as m_IsNoDamage and m_IsMinSound, so InitMain must run before any of them.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
public class MainManager : MonoBehaviour
{
    /// <summary>
    /// In CheckTriggerEnter, when the enemy's edge is farther than this from the player, the
    /// per-weapon contact loop is skipped for that call.
    /// </summary>
    [SerializeField] private float m_DistanceMaxEnemyAndWeapon = 10f;
    /// <summary>
    /// Indexed by (int)PLAYER_BULLET; InitMain builds pools from index 1 up, so element 0 never
    /// gets one.
    /// </summary>
    [SerializeField] private BulletData[] m_BulletDataArray;
    [SerializeField] private Transform m_BulletParent;

    [SerializeField] private Transform m_BombTransf;
    StageBomb m_PlayerBomb;
    /// <summary>
    /// Blocks a second bomb until PlayerBombEnd clears it.
    /// </summary>
    bool m_IsUsingBomb = false;

    [SerializeField] private DronePrefabData[] m_DroneDataArray;

    [SerializeField] private Transform m_WeaponParent;
    List<WeaponData> m_EquipedWeaponDataList = new List<WeaponData>();
    /// <summary>
    /// Grid indexed [row, column], i.e. [y, x], holding (int)WEAPON_TYPE per cell with 0 meaning
    /// empty; allocated as m_MaxSlot by m_MaxSlot in InitMain.
    /// </summary>
    int[,] m_HaveWeapon;
    /// <summary>
    /// One placement slot per grid cell, created on first need by SetWeaponSetter and afterwards
    /// only switched on or off through SetColl.
    /// </summary>
    WeaponSetter[,] m_WeaponSetterArray;
    [SerializeField] GameObject m_WeaponSetterPrefab;
    [SerializeField] Transform m_WeaponSetterParent;

    /// <summary>
    /// Shown while a bomb runs and during the no-damage time after a respawn.
    /// </summary>
    [SerializeField] Transform m_SieldTranf;

    // ステージタイマー
    float m_StageTimer = 0f;
    /// <summary>
    /// Whole-second part of m_StageTimer at the last spawn check, so UpdateTimer calls
    /// CheckSpawnEnemy once per change of that integer rather than every call.
    /// </summary>
    int PreTime;
    [SerializeField] int m_CurrentStageNo;

    [SerializeField] private GameObject m_MoneyPrefab;
    /// <summary>
    /// Ring buffer of 100 money objects; m_MoneyCount is the next slot and wraps, so the 101st drop
    /// reuses slot 0 even if that coin is still showing.
    /// </summary>
    Transform[] m_MoneyPoolTransf = new Transform[100];
    SpriteRenderer[] m_MoneyPoolSpriteR = new SpriteRenderer[100];
    [SerializeField] private Transform m_MoneyParent;

    /// <summary>
    /// Set in Awake to the first instance; later instances destroy themselves.
    /// </summary>
    public static MainManager I { get; private set; }
    /// <summary>
    /// Spare lives; a miss that takes this below 0 goes to the death path in RcvPlayerMiss.
    /// </summary>
    int m_PlayerRemain = 2;
    /// <summary>
    /// Set to false when the resurrect state is entered, so any later death goes straight to
    /// Result.
    /// </summary>
    bool m_CanResurrection = true;

    /// <summary>
    /// What enemies read through EnemyTargetTransf: the player by default, the active decoy drone
    /// while one runs.
    /// </summary>
    Transform m_EnemyTargetTransf;

    /// <summary>
    /// Remember which drone started the current cash or decoy effect so FuncEndDrone only reverts
    /// it when that same drone ends.
    /// </summary>
    DroneData m_CurrentCashDrone;
    DroneData m_CurrentDecoyDrone;

    int m_MoneyCount = 0;
    int m_CurrentMusicNo = 0;

    /// <summary>
    /// Set by SetStageTimer on a boss stage; while true UpdateTimer pauses the countdown, and
    /// RcvKillEnemy clears it on a boss kill.
    /// </summary>
    bool m_BossIsAllive = false;

    //**** ランダムサポート  *******

    public float m_AddRateFindWeapon = 0f; //ランダムサポート

    // 最大スロット数
    int m_MaxSlot;

    // サポート
    int m_RateFindWeapon;
    /// <summary>
    /// Cap from the ship Size upgrade, raised by the WeaponSlot stage item; compared with
    /// m_EquipedWeaponNum in CanEquip.
    /// </summary>
    int m_MaxEquipWeapon;
    /// <summary>
    /// Counts every occupied grid cell except the main gun cell.
    /// </summary>
    int m_EquipedWeaponNum; //装備中の兵器の数
    int m_BombNum = 0;

    // ドローンタイプ
    int m_DroneTypeNo = 0;
    /// <summary>
    /// Multiplier handed to each drone in SetDrone and used for the Repair drone's weapon limit.
    /// </summary>
    float m_DroneEffect = 0;
    int m_DroneNum = 0;

    /// <summary>
    /// Percent chance out of 100 that a normal enemy drops cash; multiplied by 0.9 and clamped to
    /// 15..50 at each stage end.
    /// </summary>
    float m_RateDropCash;

    /// <summary>
    /// Shared invincibility flag: set during a bomb and from a miss until EndNoDamage; it blocks
    /// bombs, further misses and weapon damage.
    /// </summary>
    bool m_IsNoDamage = false;

    int m_Score = 0;
    int m_StageScore = 0;
    /// <summary>
    /// Multiplier applied to the stage score when StartUpdateScore banks it.
    /// </summary>
    float m_StageRate = 1f;
    int m_Cash = 0;
    /// <summary>
    /// Display copies of the scores that DOTween counts up or down; their setters write the texts.
    /// </summary>
    int m_TempScore = 0;
    int m_TempStageScore = 0;
    /// <summary>
    /// Per-weapon tables indexed by (int)WEAPON_TYPE and filled in InitMain from index 1 up, so
    /// index 0 stays 0.
    /// </summary>
    float[] m_AllWeaponValue01;
    float[] m_AllWeaponValue02;
    float[] m_AllWeaponArrearanceRate;
    int[] m_AllWeaponDamages;
    /// <summary>
    /// True while the BGM is faded down; sound effects then play at 0.2 volume.
    /// </summary>
    bool m_IsMinSound = false;

    // ランダムサポート
    float m_AddRateDropCash = 1f;
    /// <summary>
    /// Support multipliers that start at 1 and are changed by the random support in InitMain or by
    /// a cash drone.
    /// </summary>
    float m_AttackDamageRate = 1f;
    public float m_MoveSpeedRate = 1f;
    float m_AddTimetoShield = 0f;
    float m_CashDroneRate = 1f;
    public bool m_SinglePenetrate = false; //同じタイプの武器は貫通になる
    public bool m_FindSameWeapon = false; // ランダムに武器を出すときに同じやつがで売る率が上げる
    public bool m_ShowRewardAd = false; //動画広告

    // デバッグ
    public bool m_DebugManyWeapon = false;
    public bool m_DebugScorex100 = false;
    public bool m_DebugMoneyx100 = false;

    /// <summary>
    /// Debug switches read elsewhere in this class: no weapon damage from contact, zero weapon
    /// damage, player ignores contact.
    /// </summary>
    public bool m_NoWeaponDamage = false;
    public bool m_NoDeathEnemy = false;
    public bool m_PlayerMuteki = false;

    /// <summary>
    /// While above 0, each PlayRandomMusic call only decrements this and keeps the current track.
    /// </summary>
    int m_BgmChangeSkipCount = 0; // bgm を 変更をスキップ数

    [SerializeField] Text m_ScoreText;
    [SerializeField] Text m_StageScoreText;
    [SerializeField] Text m_StageRateText;
    [SerializeField] Text m_CashText;
    [SerializeField] Text m_BombNumText;
    [SerializeField] Image m_TimerBarImage;
    [SerializeField] Text m_SupportText;
    [SerializeField] GameObject m_DroneButtonPrefab;
    [SerializeField] Transform m_DroneButtonParent;

    private void Awake()
    {
        if (I != null)
        {
            Destroy(gameObject);
            return;
        }
        I = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        // The bomb starts invisible at zero scale until RcvUseBomb scales it to m_BombRange.
        m_BombTransf.localScale = Vector3.zero;
        m_PlayerBomb = m_BombTransf.GetComponent<StageBomb>();
    }



    public void InitMain()
    {
        m_CurrentStageNo = 1;
        m_CurrentMusicNo = 0;
        m_MoneyCount = 0;
        m_Score = 0;
        m_StageScore = 0;
        m_StageRate = 1f;
        m_Cash = 0;
        m_TempScore = 0;
        m_TempStageScore = 0;

        m_RateDropCash = CommonDefine.RATE_DROP_MONEY;
        m_AttackDamageRate = 1f;
        m_AddRateFindWeapon = 0f;
        m_BombNum = 0;
        // Cleared here, then given its real value from the ship Remain upgrade further down.
        m_PlayerRemain = 0;
        m_AddTimetoShield = 0f;
        m_SinglePenetrate = false;
        m_FindSameWeapon = false;
        m_MoveSpeedRate = 1f;
        // An 11 by 11 grid, so the centre cell is [5, 5].
        m_MaxSlot = 11;
        m_CashDroneRate = 1f;

        m_EquipedWeaponDataList.Clear();

        GameArchive.I.m_InterAdCount++;

        // Enemies target the player until a decoy drone takes over.
        m_EnemyTargetTransf = PlayerControler.I.GetPlayerTransf;
        UpdateStageScore();
        UpdateStageRate();
        UpdateMoney();

        int arrearanceNum = 0;
        float arrearanceRateTotal = 0f;
        m_AllWeaponArrearanceRate = new float[System.Enum.GetValues(typeof(WEAPON_TYPE)).Length];
        // Only weapon types with an upgrade level above 0 get an appearance rate and add to the
        // count and total used below.
        for (int i = 1; i < m_AllWeaponArrearanceRate.Length; i++)
        {
            int upgLv = GameArchive.I.GetUpgradeLv(UPGRADE.Weapon, (WEAPON_TYPE)i, 0, UPGRADE_SHIP.None, UPGRADE_BOMB.None);
            float val = 0f;
            if (upgLv > 0)
            {
                val = UpgradeMaster.I.GetValue(upgLv, UPGRADE.Weapon, (WEAPON_TYPE)i, 0, UPGRADE_SHIP.None, UPGRADE_BOMB.None);
                arrearanceNum++;
                arrearanceRateTotal += val;
            }
            m_AllWeaponArrearanceRate[i] = val;
        }

        m_AllWeaponValue01 = new float[System.Enum.GetValues(typeof(WEAPON_TYPE)).Length];
        m_AllWeaponDamages = new int[System.Enum.GetValues(typeof(WEAPON_TYPE)).Length];
        // Base damage is the weapon's master value, or 10 when no WeaponParam exists, times
        // value01, truncated: 10 × 1.5 gives 15, 10 × 0.95 gives 9.
        for (int i = 1; i < m_AllWeaponValue01.Length; i++)
        {
            int upgLv = GameArchive.I.GetUpgradeLv(UPGRADE.Weapon, (WEAPON_TYPE)i, 1, UPGRADE_SHIP.None, UPGRADE_BOMB.None);
            float val = UpgradeMaster.I.GetValue(upgLv, UPGRADE.Weapon, (WEAPON_TYPE)i, 1, UPGRADE_SHIP.None, UPGRADE_BOMB.None);
            m_AllWeaponValue01[i] = val;

            int damage = 10;
            WeaponParam weaponParam = MasterData.I.GetWeaponParam((WEAPON_TYPE)i);
            if (weaponParam != null)
            {
                damage = MasterData.I.GetWeaponParam((WEAPON_TYPE)i).Damage;
            }

            int finalDamage = (int)(damage * val);
            m_AllWeaponDamages[i] = finalDamage;
        }
        // Third upgrade value per weapon; CheckTriggerEnter uses it as the Armor maximum when
        // fading its sprite.
        m_AllWeaponValue02 = new float[System.Enum.GetValues(typeof(WEAPON_TYPE)).Length];
        for (int i = 1; i < m_AllWeaponValue02.Length; i++)
        {
            int upgLv = GameArchive.I.GetUpgradeLv(UPGRADE.Weapon, (WEAPON_TYPE)i, 2, UPGRADE_SHIP.None, UPGRADE_BOMB.None);
            float val = UpgradeMaster.I.GetValue(upgLv, UPGRADE.Weapon, (WEAPON_TYPE)i, 2, UPGRADE_SHIP.None, UPGRADE_BOMB.None);
            m_AllWeaponValue02[i] = val;
        }


        // Spreads a third of the unused share evenly over unlocked weapons: rates 20 and 30 give
        // (100 - 50) / 2 / 3 ≈ 8.33 each, becoming 28.33 and 38.33. Nothing is added when the
        // share is 1 or less, i.e. when the total is within 3 × count of 100 or above it.
        if (arrearanceNum > 0)
        {
            float eachRate = (100f - arrearanceRateTotal) / arrearanceNum / 3f;
            if (eachRate > 1f)
            {
                for (int i = 1; i < m_AllWeaponArrearanceRate.Length; i++)
                {
                    if (m_AllWeaponArrearanceRate[i] > 0f)
                    {
                        m_AllWeaponArrearanceRate[i] += eachRate;
                    }
                }
            }
        }

        // Ship, bomb and drone upgrades; casts to int truncate the master values.
        int remainLv = GameArchive.I.GetUpgradeLv(UPGRADE.Ship, WEAPON_TYPE.None, 0, UPGRADE_SHIP.Remain, UPGRADE_BOMB.None);
        m_PlayerRemain = (int)UpgradeMaster.I.GetValue(remainLv, UPGRADE.Ship, WEAPON_TYPE.None, 0, UPGRADE_SHIP.Remain, UPGRADE_BOMB.None);

        int sizeLv = GameArchive.I.GetUpgradeLv(UPGRADE.Ship, WEAPON_TYPE.None, 0, UPGRADE_SHIP.Size, UPGRADE_BOMB.None);
        m_MaxEquipWeapon = (int)UpgradeMaster.I.GetValue(sizeLv, UPGRADE.Ship, WEAPON_TYPE.None, 0, UPGRADE_SHIP.Size, UPGRADE_BOMB.None);

        int scanerLv = GameArchive.I.GetUpgradeLv(UPGRADE.Ship, WEAPON_TYPE.None, 0, UPGRADE_SHIP.WeaponScaner, UPGRADE_BOMB.None);
        m_RateFindWeapon = (int)UpgradeMaster.I.GetValue(scanerLv, UPGRADE.Ship, WEAPON_TYPE.None, 0, UPGRADE_SHIP.WeaponScaner, UPGRADE_BOMB.None);

        int bombNumLv = GameArchive.I.GetUpgradeLv(UPGRADE.Bomb, WEAPON_TYPE.None, 0, UPGRADE_SHIP.None, UPGRADE_BOMB.Num);
        m_BombNum = (int)UpgradeMaster.I.GetValue(bombNumLv, UPGRADE.Bomb, WEAPON_TYPE.None, 0, UPGRADE_SHIP.None, UPGRADE_BOMB.Num);
        int bombRangeLv = GameArchive.I.GetUpgradeLv(UPGRADE.Bomb, WEAPON_TYPE.None, 0, UPGRADE_SHIP.None, UPGRADE_BOMB.Range);
        float bombRangeVal = UpgradeMaster.I.GetValue(bombRangeLv, UPGRADE.Bomb, WEAPON_TYPE.None, 0, UPGRADE_SHIP.None, UPGRADE_BOMB.Range);
        // Range and time are defaults scaled by the upgrade multiplier; the range becomes the
        // bomb's scale in RcvUseBomb.
        m_BombRange = CommonDefine.BOMB_DEFAULT_RANGE * bombRangeVal;
        int bombTimeLv = GameArchive.I.GetUpgradeLv(UPGRADE.Bomb, WEAPON_TYPE.None, 0, UPGRADE_SHIP.None, UPGRADE_BOMB.Time);
        float bombTimeVal = UpgradeMaster.I.GetValue(bombTimeLv, UPGRADE.Bomb, WEAPON_TYPE.None, 0, UPGRADE_SHIP.None, UPGRADE_BOMB.Time);
        m_BombTime = CommonDefine.BOMB_DEFAULT_TIME * bombTimeVal;


        int droneTypeLv = GameArchive.I.GetUpgradeLv(UPGRADE.Drone, WEAPON_TYPE.None, 0, UPGRADE_SHIP.None, UPGRADE_BOMB.None);
        m_DroneTypeNo = (int)UpgradeMaster.I.GetValue(droneTypeLv, UPGRADE.Drone, WEAPON_TYPE.None, 0, UPGRADE_SHIP.None, UPGRADE_BOMB.None);
        int dronePowLv = GameArchive.I.GetUpgradeLv(UPGRADE.Drone, WEAPON_TYPE.None, 1, UPGRADE_SHIP.None, UPGRADE_BOMB.None);
        m_DroneEffect = UpgradeMaster.I.GetValue(dronePowLv, UPGRADE.Drone, WEAPON_TYPE.None, 1, UPGRADE_SHIP.None, UPGRADE_BOMB.None);
        int droneNumLv = GameArchive.I.GetUpgradeLv(UPGRADE.Drone, WEAPON_TYPE.None, 2, UPGRADE_SHIP.None, UPGRADE_BOMB.None);
        m_DroneNum = (int)UpgradeMaster.I.GetValue(droneNumLv, UPGRADE.Drone, WEAPON_TYPE.None, 2, UPGRADE_SHIP.None, UPGRADE_BOMB.None);

        // Needs m_MaxSlot set above; these arrays are rebuilt on each InitMain.
        m_HaveWeapon = new int[m_MaxSlot, m_MaxSlot];
        m_WeaponSetterArray = new WeaponSetter[m_MaxSlot, m_MaxSlot];

        // Pools are instantiated inactive so ShotBullet can later reuse them in turn.
        for (int i = 1; i < m_BulletDataArray.Length; i++)
        {
            m_BulletDataArray[i].m_BulletPool = new GameObject[m_BulletDataArray[i].m_PoolNum];
            m_BulletDataArray[i].m_BulletTransform = new Transform[m_BulletDataArray[i].m_PoolNum];
            int num = m_BulletDataArray[i].m_PoolNum;
            for (int j = 0; j < num; j++)
            {
                // Passing false keeps the prefab's local transform under m_BulletParent.
                GameObject bullet = Instantiate(m_BulletDataArray[i].m_Prefab, m_BulletParent, false);
                bullet.SetActive(false);
                m_BulletDataArray[i].m_BulletPool[j] = bullet;
                m_BulletDataArray[i].m_BulletTransform[j] = bullet.transform;
            }
        }

        for (int i = 0, num = m_MoneyPoolTransf.Length; i < num; i++)
        {
            GameObject moneyObj = Instantiate(m_MoneyPrefab, m_MoneyParent);
            m_MoneyPoolTransf[i] = moneyObj.transform;
            m_MoneyPoolSpriteR[i] = moneyObj.GetComponent<SpriteRenderer>();
            moneyObj.SetActive(false);
        }

        // Marks the centre as the main gun so SetWeaponSetter offers slots around it and
        // SetWeaponNum can subtract it.
        m_HaveWeapon[m_MaxSlot / 2, m_MaxSlot / 2] = 1;

        // Support runs after the upgrade values are read, so it adds on top of them: AddNumBomb
        // adds one to the upgraded bomb count and SuperDrone multiplies the drone effect just
        // read.
        switch (GameArchive.I.CurrentSupport)
        {
            case RANDOM_SUPPORT.None:
            default:
                break;

            case RANDOM_SUPPORT.AddRateCash:
                m_AddRateDropCash = 1.5f;
                break;

            case RANDOM_SUPPORT.AddWeaponPower:
                m_AttackDamageRate = 1.25f;
                break;

            case RANDOM_SUPPORT.AddNumWeapon:
                m_AddRateFindWeapon = 20f;
                break;

            case RANDOM_SUPPORT.AddNumBomb:
                m_BombNum++;
                break;

            case RANDOM_SUPPORT.AddShipRemain:
                m_PlayerRemain++;
                break;

            case RANDOM_SUPPORT.LongShield:
                m_AddTimetoShield = 2f;
                break;

            case RANDOM_SUPPORT.Penetrate:
                m_SinglePenetrate = true;
                break;

            case RANDOM_SUPPORT.SameWeapon:
                m_FindSameWeapon = true;
                break;

            case RANDOM_SUPPORT.OverDrive:
                m_MoveSpeedRate = 1.15f;
                break;

            case RANDOM_SUPPORT.SuperDrone:
                m_DroneEffect *= 1.5f;
                break;
        }

        MainBinder.I.m_PlayerHp.text = m_PlayerRemain.ToString();
        UpdateBombText();

        var log = CommonDefine.GetRandomSupportLog();
        SetSupportText(log);
        GameArchive.I.SetRandomSupport(0);

        // Slots and count are built from the grid with only the centre set, before any ship layout
        // adds weapons.
        SetWeaponSetter();
        SetWeaponNum();

        // A chosen ship type places its preset weapons; SetShipType then sets the archive's ship
        // type back to None.
        if (GameArchive.I.CurrentShipType != SHIP_TYPE.None)
        {
            int[,] arrays = CommonDefine.GetWeaponArray(GameArchive.I.CurrentShipType);
            SetShipType(arrays);
        }

        // Voyage mode has no walls or stage timer HUD, lets the stage bounds follow the player at
        // triple scale, and halves the cash drop chance.
        if (GameArchive.I.IsModeVoyage)
        {
            MainBinder.I.m_WallObj.gameObject.SetActive(false);
            MainBinder.I.m_BackGroundEffect.gameObject.SetActive(false);
            MainBinder.I.m_VoyageStarEffect.SetActive(true);
            MainBinder.I.m_StageMinMaxTransf.SetParent(PlayerControler.I.GetPlayerTransf);
            MainBinder.I.m_StageMinMaxTransf.localScale = Vector3.one * 3f;
            MainBinder.I.m_StageScoreObj.SetActive(false);
            MainBinder.I.m_TimeBarObj.SetActive(false);
            MainBinder.I.m_VoyageSensorTransf.gameObject.SetActive(true);
            m_RateDropCash *= 0.5f;
        }
        else
        {
            MainBinder.I.m_MainStarEffect.SetActive(true);
        }


        SetDroneButton(m_DroneNum);
        // Forces a collection after all pools and objects of the run have been instantiated.
        System.GC.Collect();
    }

    private void SetSupportText(string _log)
    {
        m_SupportText.text = "+" + _log;
    }

    private void SetDroneButton(int _num)
    {
        // Each button gets a uniformly random type from the list for the current drone upgrade; a
        // prefab without DroneButton is destroyed.
        List<int> list = CommonDefine.GetDroneTypeArray(m_DroneTypeNo);
        for (int i = 0; i < _num; i++)
        {
            int type = list[Random.Range(0, list.Count)];
            var obj = Instantiate(m_DroneButtonPrefab, m_DroneButtonParent, false);
            DroneButton script = obj.GetComponent<DroneButton>();
            if (script)
            {
                script.SetDroneButton((DRONE_TYPE)type);
            }
            else
            {
                Destroy(obj);
            }
        }
    }

    /// <summary>
    /// 船タイプの武器配置を設定
    /// </summary>
    private void SetShipType(int[,] _array)
    {
        // Centres the layout on the grid with offset m_MaxSlot / 2 - rows / 2: a 5 by 5 layout
        // gets offset 3, so its [0, 0] lands on grid [3, 3] and its skipped centre [2, 2] on the
        // main gun at [5, 5]. The centre uses the row count for both axes.
        int center = _array.GetLength(0) / 2;
        int y = _array.GetLength(0);
        int x = _array.GetLength(1);

        for (int i = 0; i < y; i++)
        {
            for (int n = 0; n < x; n++)
            {
                if (i == center && n == center)
                {
                    continue;
                }
                else if (_array[i, n] != 0)
                {
                    int offset = m_MaxSlot / 2 - (_array.GetLength(0) / 2);
                    int targetX = n + offset;
                    int targetY = i + offset;

                    // Zero cells are skipped above; a type with no prefab is skipped here.
                    GameObject prefab = StageMgr.I.GetWeaponPrefab((WEAPON_TYPE)_array[i, n]);
                    if (prefab)
                    {
                        GameObject wObj = Instantiate(prefab, m_WeaponParent, false);
                        WeaponData data = wObj.GetComponent<WeaponData>();
                        if (data)
                        {
                            // The weapon learns its own grid position before RcvSetWeapon
                            // registers it.
                            data.SetWeapon(targetX, targetY);
                        }
                        else
                        {
                            Destroy(wObj);
                        }

                        RcvSetWeapon(data, targetX, targetY);
                    }
                }
            }
        }
        GameArchive.I.SetShipType(SHIP_TYPE.None);
    }

    public void PlayRandomMusic()
    {
        // Voyage mode always plays the voyage track and ignores the skip count.
        if (GameArchive.I.IsModeVoyage)
        {
            SoundMgr.I.PlayBgm(BgmType.Voyage);
            return;
        }

        if (m_BgmChangeSkipCount > 0)
        {
            m_BgmChangeSkipCount--;
            return;
        }

        List<int> selectedList = SoundDefine.GetSelectedBgms();
        List<int> musicNoList = new List<int>();
        // Leaves out the track now playing unless only one is selected: selected {2, 3, 5} with 3
        // playing picks from {2, 5}.
        for (int num = selectedList.Count, n = 0; n < num; n++)
        {
            if (m_CurrentMusicNo != selectedList[n] || num == 1)
            {
                musicNoList.Add(selectedList[n]);
            }
        }

        int musicNo = musicNoList[Random.Range(0, musicNoList.Count)];
        m_CurrentMusicNo = musicNo;

        SoundMgr.I.PlayBgm((BgmType)musicNo);
        // Skip count is (clip seconds - 10) / 30 clamped to 0..10: a 130 second clip gives 4, so
        // the next four calls keep it.
        m_BgmChangeSkipCount = Mathf.Clamp((((int)SoundMgr.I.CurrentBgmSource.clip.length) - 10) / 30, 0, 10);

        // The background effect is told of the change one second later.
        DOVirtual.DelayedCall(1f, () =>
        {
            MainBinder.I.m_BackGroundEffect.RcvChangeMusic();
        });
    }

    public void SetWeaponSetter()
    {
        // Marks empty cells that touch an occupied cell up, down, left or right as placement
        // slots; diagonals do not count. With only the centre taken, the slots are [4, 5], [6, 5],
        // [5, 4] and [5, 6]. Occupied and isolated cells stay false.
        bool[,] bArray = new bool[m_MaxSlot, m_MaxSlot];
        for (int i = 0; i < m_MaxSlot; i++)
        {
            for (int n = 0; n < m_MaxSlot; n++)
            {
                if (m_HaveWeapon[i, n] != 0)
                {
                    bArray[i, n] = false;
                }
                else if (i > 0 && m_HaveWeapon[i - 1, n] != 0)
                {
                    bArray[i, n] = true;
                }
                else if (i < m_MaxSlot - 1 && m_HaveWeapon[i + 1, n] != 0)
                {
                    bArray[i, n] = true;
                }
                else if (n > 0 && m_HaveWeapon[i, n - 1] != 0)
                {
                    bArray[i, n] = true;
                }
                else if (n < m_MaxSlot - 1 && m_HaveWeapon[i, n + 1] != 0)
                {
                    bArray[i, n] = true;
                }
                else
                {
                }
            }
        }

        for (int i = 0; i < m_MaxSlot; i++)
        {
            for (int n = 0; n < m_MaxSlot; n++)
            {
                if (bArray[i, n])
                {
                    if (m_WeaponSetterArray[i, n] == null)
                    {
                        // New slots sit at the cell's offset from the centre, so grid [4, 5] goes
                        // to local (0, -1).
                        Vector2 wpos = Vector2.zero;
                        wpos.y = (i - (m_MaxSlot / 2));
                        wpos.x = (n - (m_MaxSlot / 2));

                        GameObject objSetter = Instantiate(m_WeaponSetterPrefab, m_WeaponSetterParent, false);
                        objSetter.transform.localPosition = wpos;
                        WeaponSetter ws = objSetter.GetComponent<WeaponSetter>();
                        m_WeaponSetterArray[i, n] = ws;
                        ws.SetColl(true);
                        ws.SetIndex(i, n);
                    }
                    else
                    {
                        m_WeaponSetterArray[i, n].SetColl(true);
                    }
                }
                else
                {
                    // Slots no longer valid are kept but have their collider switched off.
                    if (m_WeaponSetterArray[i, n] != null)
                    {
                        m_WeaponSetterArray[i, n].SetColl(false);
                    }
                }
            }
        }
    }

    public void UpdateTimer()
    {
        // Runs before any mode check, so the play timer and weapon cooldowns advance in every
        // mode.
        GameArchive.I.m_GamingTimer += SelnobexTime.GetWorldSpeed();
        // 壊れた兵器データ更新
        int num = m_EquipedWeaponDataList.Count;
        for (int i = 0; i < num; i++)
        {
            if (m_EquipedWeaponDataList[i].m_NoDamageRemain > 0f)
            {
                m_EquipedWeaponDataList[i].m_NoDamageRemain -= SelnobexTime.GetWorldSpeed();
            }
        }

        // ボイエージモードはエンドレス
        if (GameArchive.I.IsModeVoyage)
        {
            return;
        }

        // While a boss lives the countdown is frozen and spawns are checked on every call.
        if (m_BossIsAllive)
        {
            StageMgr.I.CheckSpawnEnemy();
            return;
        }

        if (m_StageTimer > 0f)
        {
            m_StageTimer -= SelnobexTime.GetWorldSpeed();

            // When the timer crosses below zero: next stage, cash chance × 0.9 then clamped to
            // 15..50 (40 becomes 36, 16 becomes 15), and MainFlow takes over.
            if (m_StageTimer < 0f)
            {
                m_StageTimer = 0f;
                m_CurrentStageNo += 1;
                m_RateDropCash *= 0.9f;
                m_RateDropCash = Mathf.Clamp(m_RateDropCash, 15f, 50f);

                MainFlow.I.ChangeState(MainFlow.State.ChangingStage);
                return;
            }
        }

        // Spawn checks run once per change of the timer's whole-second value.
        if (PreTime != (int)m_StageTimer)
        {
            StageMgr.I.CheckSpawnEnemy();
            PreTime = (int)m_StageTimer;
        }

        // Bar shows remaining time as a fraction of the stage's full timer.
        m_TimerBarImage.fillAmount = m_StageTimer / StageMgr.I.GetCurrentStageData.Timer;
    }
    public void SetStageTimer()
    {
        // Sets the boss flag before the timer so UpdateTimer pauses the countdown from the first
        // call.
        if (StageMgr.I.GetCurrentStageData.IsBossStage)
        {
            m_BossIsAllive = true;
        }
        m_StageTimer = StageMgr.I.GetCurrentStageData.Timer;
    }

    public void RcvSetWeapon(WeaponData _data, int _indexX, int _indexY)
    {
        // Engines and the Laser or Penetrate types get their own placing sounds; every other type
        // uses the plain one.
        switch (_data.m_WeaponType)
        {
            default:
                SoundMgr.I.PlaySe(SeType.SetWeapon);
                break;
            case WEAPON_TYPE.Engine:
                SoundMgr.I.PlaySe(SeType.SetWeaponPowerUp);
                break;
            case WEAPON_TYPE.Laser:
            case WEAPON_TYPE.Penetrate:
                SoundMgr.I.PlaySe(SeType.SetWeaponMech);
                break;
        }

        if (_data.m_Transf == null)
        {
            _data.m_Transf = _data.transform;
        }

        _data.m_Transf.parent = m_WeaponParent;
        // Grid arrays are indexed [y, x]; with no slot object the position is computed as the
        // cell's offset from the centre.
        if (m_WeaponSetterArray[_indexY, _indexX])
        {
            _data.m_Transf.localPosition = m_WeaponSetterArray[_indexY, _indexX].transform.localPosition;
        }
        else
        {
            Vector2 pos;
            pos.y = (_indexY - (m_MaxSlot / 2));
            pos.x = (_indexX - (m_MaxSlot / 2));
            _data.m_Transf.localPosition = pos;
        }


        // Z軸を90度単位にする
        float angle = _data.m_Transf.localEulerAngles.z;
        // Snaps the rotation to the nearest 90 degrees: 130 gives (175 / 90) = 1, so 90; 320 gives
        // 4, so 360, which equals 0. Engines are always unrotated.
        int result = (int)(angle + 45f) / 90;
        angle = 90 * result;
        if (_data.m_WeaponType == WEAPON_TYPE.Engine) { angle = 0; }
        _data.m_Transf.localRotation = Quaternion.Euler(0f, 0f, angle);

        // The grid, the speed buff, the equipped list, the slots and the count are updated in this
        // order after placement.
        m_HaveWeapon[_indexY, _indexX] = (int)_data.m_WeaponType;

        SetWeaponBuff(_data.m_WeaponType);

        m_EquipedWeaponDataList.Add(_data);

        SetWeaponSetter();
        SetWeaponNum();
    }

    /// <summary>
    /// Only engines have a buff: each adds RATE_SPEED_PER_ENGINE × its value01 to move speed, and
    /// breaking one subtracts the same amount, so placing and breaking cancel out.
    /// </summary>
    private void SetWeaponBuff(WEAPON_TYPE _type, bool _isSet = true)
    {
        if (_isSet)
        {
            switch (_type)
            {
                case WEAPON_TYPE.Engine:
                    float valPerSpeed = CommonDefine.RATE_SPEED_PER_ENGINE * m_AllWeaponValue01[(int)_type];
                    m_MoveSpeedRate += valPerSpeed;
                    break;

                default:
                    break;
            }
        }
        else
        {
            switch (_type)
            {
                case WEAPON_TYPE.Engine:
                    float valPerSpeed = CommonDefine.RATE_SPEED_PER_ENGINE * m_AllWeaponValue01[(int)_type];
                    m_MoveSpeedRate -= valPerSpeed;
                    break;

                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Queue of weapons waiting to be taken off the grid.
    /// </summary>
    List<WeaponData> m_StockBreakWeapon = new List<WeaponData>();

    public void RcvBreakWeapon(WeaponData _data)
    {
        m_StockBreakWeapon.Add(_data);
        // Only the call that makes the queue non-empty starts processing; FuncBreakWeapon then
        // drains the queue.
        if (m_StockBreakWeapon.Count == 1)
        {
            FuncBreakWeapon();
        }
    }

    private void FuncBreakWeapon()
    {
        if (m_StockBreakWeapon.Count <= 0)
        {
            return;
        }

        // An entry that is null, or a destroyed Unity object comparing as null, is dropped without
        // clearing its grid cell.
        if (m_StockBreakWeapon[0] != null)
        {
            m_HaveWeapon[m_StockBreakWeapon[0].m_SettingIndexY, m_StockBreakWeapon[0].m_SettingIndexX] = 0;
            SetWeaponSetter();
            SetWeaponBuff(m_StockBreakWeapon[0].m_WeaponType, false);
            SetWeaponNum();
        }

        // Removes the head and recurses until the queue is empty.
        m_StockBreakWeapon.RemoveAt(0);
        if (m_StockBreakWeapon.Count > 0)
        {
            FuncBreakWeapon();
        }
    }

    public void SetWeaponNum()
    {
        m_EquipedWeaponNum = 0;
        int x = m_HaveWeapon.GetLength(0);
        int y = m_HaveWeapon.GetLength(1);
        for (int i = 0; i < x; i++)
        {
            for (int n = 0; n < y; n++)
            {
                if (m_HaveWeapon[i, n] == 0)
                {
                    continue;
                }

                // Counts every non-zero cell; the main gun cell is taken off after, so the centre
                // plus three weapons gives 3.
                m_EquipedWeaponNum++;
            }
        }

        // 主砲分
        m_EquipedWeaponNum--;
        MainBinder.I.m_WeaponStats.UpdateSetStats();
    }

    public void ShotBullet(PLAYER_BULLET _type, Vector2 _pos, Quaternion _rotation)
    {
        BulletData data = m_BulletDataArray[(int)_type];
        // Reuses the next pooled bullet in turn even if it is still in flight; turning it off and
        // on again restarts it at the new spot.
        data.m_BulletPool[data.m_Count].SetActive(false);

        data.m_BulletTransform[data.m_Count].position = _pos;
        data.m_BulletTransform[data.m_Count].rotation = _rotation;

        data.m_BulletPool[data.m_Count].SetActive(true);

        data.m_Count++;

        // Wraps to slot 0: with a pool of 30, the 31st shot reuses the first bullet.
        if (data.m_Count >= data.m_PoolNum)
        {
            data.m_Count = 0;
        }
    }

    public BulletData GetBulletData(PLAYER_BULLET _type)
    {
        return m_BulletDataArray[(int)_type];
    }

    private void KillPirate(Vector2 _pos)
    {
        // Scatters 20 drops within ±10 of the kill, each worth VOYAGE_BOUNTY_REWARD / 20 with
        // integer division.
        for (int i = 0; i < 20; i++)
        {
            Vector2 mPos = new Vector2(_pos.x + Random.Range(-10f, 10f), _pos.y + Random.Range(-10f, 10f));
            I.SpawnMoney(EnemyNo.None, mPos, CommonDefine.VOYAGE_BOUNTY_REWARD / 20);
        }
    }

    public void RcvKillEnemy(EnemyNo _enemyNo, Vector2 _pos)
    {
        int score = CommonDefine.GetEnemyValue(_enemyNo);
        if (m_DebugScorex100)
        {
            score *= 100;
        }

        // Voyage has no stage banking, so kill score goes straight to the total; otherwise it
        // waits in the stage score for StartUpdateScore.
        if (GameArchive.I.IsModeVoyage)
        {
            DirectAddMainScore(score);
        }
        else
        {
            m_StageScore += score;
            UpdateStageScore();
        }

        EffectMgr.I.PlayEffectEnemyDeath(_enemyNo, _pos);
        // A boss kill resumes the stage timer, ducks the BGM for one second in unscaled time, and
        // drops no cash.
        if (CommonDefine.IsBoss(_enemyNo))
        {
            LocalDataMgr.I.m_GameData.m_KillBossNum++;
            m_BossIsAllive = false;
            UiMainPlayerLog.I.SetLog("+" + score + " SCORE!");
            SoundMgr.I.FadeVolOffBgmAndEnv(0.2f, 0f);
            m_IsMinSound = true;
            DOVirtual.DelayedCall(1f, () =>
            {
                SoundMgr.I.FadeRePlayBgmAndEnv(2f);
                m_IsMinSound = false;
            }).SetUpdate(true);
            SoundMgr.I.PlaySe(SeType.EnemyDeathBoss, 1f);
        }
        else
        {

            // Pirates always drop a bounty; other enemies roll against the combined rate, e.g. 30
            // × 1.5 support × 2 cash drone gives a 90% chance.
            if (_enemyNo == EnemyNo.Pirate)
            {
                KillPirate(_pos);
            }
            else if (UnityEngine.Random.Range(0f, 100f) < m_RateDropCash * m_AddRateDropCash * m_CashDroneRate)
            {
                SpawnMoney(_enemyNo, _pos);
            }

            if (!m_IsMinSound)
            {
                SoundMgr.I.PlaySe(SeType.EnemyDeathCommon, 1f);
            }
            else
            {
                SoundMgr.I.PlaySe(SeType.EnemyDeathCommon, 0.2f);
            }
        }



    }

    public void PlayShotSound(WEAPON_TYPE _type)
    {
        SeType sound = SeType.None;
        switch (_type)
        {
            // Unlisted types use the single-shot sound; Way3 shares the double-shot sound.
            case WEAPON_TYPE.SingleShot:
            default:
                sound = SeType.ShotSingle;
                break;

            case WEAPON_TYPE.DubbleShot:
                sound = SeType.ShotDouble;
                break;

            case WEAPON_TYPE.Penetrate:
                sound = SeType.ShotPenetrate;
                break;

            case WEAPON_TYPE.Laser:
                sound = SeType.ShotLaser;
                break;

            case WEAPON_TYPE.ShotGun:
                sound = SeType.ShotShotGun;
                break;

            case WEAPON_TYPE.Way3:
                sound = SeType.ShotDouble;
                break;

            case WEAPON_TYPE.Missile:
                sound = SeType.ShotMissile;
                break;

            case WEAPON_TYPE.BouncyShot:
                sound = SeType.ShotBouncy;
                break;
        }

        if (m_IsMinSound)
        {
            SoundMgr.I.PlaySe(sound, 0.2f);
        }
        else
        {
            SoundMgr.I.PlaySe(sound);
        }
    }

    public void RcvUseBomb()
    {
        // Refused with a no-action sound while a bomb runs, with no bombs, during invincibility or
        // outside the Gaming state.
        if (m_IsUsingBomb || m_BombNum <= 0 || m_IsNoDamage || !MainFlow.I.IsCurrentState(MainFlow.State.Gaming))
        {
            SoundMgr.I.PlaySe(SeType.Button_NoAct);
            return;
        }
        // The player is invincible and shielded until PlayerBombEnd clears these flags.
        m_IsUsingBomb = true;
        m_IsNoDamage = true;
        m_SieldTranf.gameObject.SetActive(true);
        m_BombNum--;
        UpdateBombText();
        DoMinSound(1f);
        SoundMgr.I.PlaySe(SeType.UseBomb);
        m_BombTransf.position = MainBinder.I.m_PlayerTransf.position;
        // The bomb is placed on the player and scaled to the upgraded range.
        m_BombTransf.localScale = Vector3.one * m_BombRange;
        m_PlayerBomb.gameObject.SetActive(true);
        m_PlayerBomb.SetBomb();
        m_PlayerBomb.RcvActivateBomb();
    }

    public void PlayerBombEnd()
    {
        // Undoes the flags RcvUseBomb set, including the sound duck.
        m_SieldTranf.gameObject.SetActive(false);
        m_IsUsingBomb = false;
        m_IsMinSound = false;
        m_IsNoDamage = false;
        m_BombTransf.gameObject.SetActive(false);
    }


    // 一定時間、音を小さくする
    public void DoMinSound(float _time)
    {
        // Calls while already ducked do nothing, so the first call's timer decides when volume
        // returns.
        if (m_IsMinSound)
        {
            return;
        }

        SoundMgr.I.FadeVolOffBgmAndEnv(0.2f, 0.1f);
        m_IsMinSound = true;
        // SetUpdate(true) runs the delay in unscaled time so a paused or slowed game still
        // restores the sound.
        DOVirtual.DelayedCall(_time, () =>
        {
            SoundMgr.I.FadeRePlayBgmAndEnv(1f);
            m_IsMinSound = false;
        }).SetUpdate(true);
    }

    /// <summary>
    /// Value comes from _val when positive, else the enemy's value / 10; scale is value / 10, so an
    /// enemy value of 500 gives 50 and a coin at scale 5.
    /// </summary>
    public void SpawnMoney(EnemyNo _enemyNo, Vector2 _pos, int _val = 0)
    {
        int defValue = 0;
        if (_val > 0)
        {
            defValue = _val;
        }
        else
        {
            defValue = CommonDefine.GetEnemyValue(_enemyNo) / 10;
        }
        float size = defValue / 10f;
        // Integer Random.Range gives a whole angle from 0 to 89.
        float angle = Random.Range(0, 90);


        m_MoneyPoolTransf[m_MoneyCount].position = _pos;
        m_MoneyPoolTransf[m_MoneyCount].localRotation = Quaternion.Euler(0f, 0f, angle);
        m_MoneyPoolTransf[m_MoneyCount].localScale = Vector3.one * size;
        m_MoneyPoolTransf[m_MoneyCount].gameObject.SetActive(true);

        m_MoneyCount++;
        if (m_MoneyCount >= m_MoneyPoolTransf.Length)
        {
            m_MoneyCount = 0;
        }
    }

    public void DeleteMoney()
    {
        // Hides every coin but leaves m_MoneyCount where it was.
        int num = m_MoneyPoolTransf.Length;
        for (int i = 0; i < num; i++)
        {
            if (m_MoneyPoolTransf[i].gameObject.activeSelf)
            {
                m_MoneyPoolTransf[i].gameObject.SetActive(false);
            }
        }
    }

    public void GetMoney(int _value)
    {
        if (!m_IsMinSound)
        {
            SoundMgr.I.PlaySe(SeType.GetCash);
        }
        else
        {
            SoundMgr.I.PlaySe(SeType.GetCash, 0.2f);
        }
        if (m_DebugMoneyx100)
        {
            _value *= 100;
        }

        // SpaceTrucker keeps 70% and GaracticAce gets 130%, truncated: 100 becomes 70 or 130, and
        // 5 becomes 3 at 70%; other difficulties are unchanged.
        switch (GameArchive.I.CurrentDifficulty)
        {
            case DIFFICULTY.SpaceTrucker:
                _value = (int)(_value * 0.7f);
                break;

            case DIFFICULTY.GaracticAce:
                _value = (int)(_value * 1.3f);
                break;
        }

        m_Cash += _value;
        UpdateMoney();
    }

    private void UpdateStageScore()
    {
        m_StageScoreText.text = m_StageScore.ToString();
    }

    public void DirectAddMainScore(int _value)
    {
        m_Score += _value;
        m_ScoreText.text = m_Score.ToString();
    }

    public void StartUpdateScore()
    {
        // Banks the stage score times the stage rate, truncated: 5000 at rate 1.2 adds 6000.
        TempStageScore = m_StageScore;
        m_Score += (int)(m_StageScore * m_StageRate);
        m_StageScore = 0;

        // Over two unscaled seconds the total counts up to the new score and the stage display
        // counts down to 0, then the stage text is refreshed.
        DOTween.To(() => TempScore, num => TempScore = num, m_Score, 2f).SetUpdate(true);
        DOTween.To(() => TempStageScore, num => TempStageScore = num, m_StageScore, 2f).SetUpdate(true).OnComplete(() =>
        {
            UpdateStageScore();
        });


    }

    public void UpdateStageRate()
    {
        // StarFighter rate is 1 + 0.1 × (stage - 1) and GaracticAce 1 + 0.15 × (stage - 1), so
        // stage 4 gives 1.3 or 1.45; other difficulties keep the current value.
        switch (GameArchive.I.CurrentDifficulty)
        {
            case DIFFICULTY.StarFighter:
                m_StageRate = 1f + (0.1f * m_CurrentStageNo) - 0.1f;
                break;

            case DIFFICULTY.GaracticAce:
                m_StageRate = 1f + (0.15f * m_CurrentStageNo) - 0.15f;
                break;
        }
        m_StageRateText.text = m_StageRate.ToString();
    }




    private void UpdateMoney()
    {
        m_CashText.text = m_Cash.ToString();
    }

    private void UpdateBombText()
    {
        m_BombNumText.text = m_BombNum.ToString();
    }

    public void CheckTriggerEnter(EnemyCommonParam _enemyParam)
    {
        // Distance from the player's centre to the enemy's edge; below 0 means they overlap.
        float dist = Vector2.Distance(PlayerControler.I.GetPlayerTransf.position, _enemyParam.m_ThisTransf.position) - _enemyParam.m_Hankei;
        if (!m_PlayerMuteki && dist < 0f)
        {
            RcvPlayerMiss();
        }

        if (dist > m_DistanceMaxEnemyAndWeapon)
        {
            return;
        }

        if (I.m_NoWeaponDamage)
        {
            return;
        }

        if (m_NoWeaponDamage)
        {
            return;
        }

        // Each equipped weapon overlapping the enemy loses 1 Hp, then ignores hits for
        // TIME_NODAMAGE_WEAPON counted down in UpdateTimer.
        for (int num = m_EquipedWeaponDataList.Count, n = 0; n < num; n++)
        {
            if (m_IsNoDamage)
            {
                continue;
            }

            // Weapons at 0 Hp stay in the list after breaking; this check keeps them from being
            // hit again.
            if (m_EquipedWeaponDataList[n].m_Hp <= 0)
            {
                continue;
            }

            if (m_EquipedWeaponDataList[n].m_NoDamageRemain > 0f)
            {
                continue;
            }

            float distWeapon = Vector2.Distance(m_EquipedWeaponDataList[n].m_Transf.position, _enemyParam.m_ThisTransf.position) - _enemyParam.m_Hankei;
            if (distWeapon < 0f)
            {
                m_EquipedWeaponDataList[n].m_NoDamageRemain = CommonDefine.TIME_NODAMAGE_WEAPON;
                SoundMgr.I.PlaySe(SeType.WeaponDamage);
                m_EquipedWeaponDataList[n].m_Hp--;
                EffectMgr.I.PlayEffect(MAIN_EFFECT.HitDamageWeapon, m_EquipedWeaponDataList[n].m_Transf.position);

                // An Armor hit also sends damage back to the enemy through a PlayerAttackColl in
                // this object's children.
                if (m_EquipedWeaponDataList[n].m_WeaponType == WEAPON_TYPE.Armor)
                {
                    PlayerAttackColl pac = GetComponentInChildren<PlayerAttackColl>();
                    if (pac)
                    {
                        pac.SendDamage(_enemyParam);
                    }
                }
                // A broken weapon is queued to clear its grid cell, then its object is destroyed.
                if (m_EquipedWeaponDataList[n].m_Hp <= 0)
                {
                    I.RcvBreakWeapon(m_EquipedWeaponDataList[n]);
                    Destroy(m_EquipedWeaponDataList[n].gameObject);
                }
                else
                {
                    // Sprite alpha shows remaining Hp: Armor against its value02 maximum (4 of 8
                    // gives 0.5), others against WeaponsDurability as a float (2 of 3 gives about
                    // 0.67).
                    float alpha = 1f;
                    if (m_EquipedWeaponDataList[n].m_WeaponType == WEAPON_TYPE.Armor)
                    {
                        alpha = m_EquipedWeaponDataList[n].m_Hp / I.GetValue02(m_EquipedWeaponDataList[n].m_WeaponType);

                    }
                    else
                    {
                        alpha = (float)m_EquipedWeaponDataList[n].m_Hp / CommonDefine.WeaponsDurability;
                    }
                    m_EquipedWeaponDataList[n].m_SpriteR.color = new Vector4(1f, 1f, 1f, alpha);
                }

            }
        }
    }

    public void RcvPlayerMiss()
    {
        // Invincibility, from a bomb or an earlier miss, ignores further misses.
        if (m_IsNoDamage)
        {
            return;
        }

        m_PlayerRemain--;
        m_IsNoDamage = true;
        MainBinder.I.m_PlayerSpriteObj.SetActive(false);
        if (!m_IsMinSound)
        {
            SoundMgr.I.FadeVolOffBgmAndEnv(0.2f, 0.2f);
        }

        // Going below 0 lives ends the run: voyage can resurrect once if EnemyHpRate is above 1,
        // normal play once from stage 3 with m_TutoDock set; otherwise Result.
        if (m_PlayerRemain < 0)
        {
            EffectMgr.I.PlayEffect(MAIN_EFFECT.PlayerDeath, PlayerControler.I.GetPlayerTransf.position);

            bool isResurrect = false;
            if (GameArchive.I.IsModeVoyage)
            {
                if (m_CanResurrection && StageMgr.I.EnemyHpRate > 1f)
                {
                    isResurrect = true;
                }
            }
            else
            {
                if (m_CanResurrection && CurrentStageNo >= 3 && LocalDataMgr.I.m_TutorialData.m_TutoDock)
                {
                    isResurrect = true;
                }
            }

            if (isResurrect)
            {
                m_CanResurrection = false;
                MainFlow.I.ChangeState(MainFlow.State.WcallResurrect);
            }
            else
            {
                MainFlow.I.ChangeState(MainFlow.State.Result);
            }
        }
        else
        {
            // With lives left: Miss state now, comeback sound and BGM after 1.5 s, player back
            // after 2.5 s.
            EffectMgr.I.PlayEffect(MAIN_EFFECT.PlayerMiss, PlayerControler.I.GetPlayerTransf.position);
            MainBinder.I.m_PlayerHp.text = m_PlayerRemain.ToString();
            DOVirtual.DelayedCall(1.5f, () =>
            {
                SoundMgr.I.PlaySe(SeType.ComeBack);
                SoundMgr.I.FadeRePlayBgmAndEnv(1f);
            });
            MainFlow.I.ChangeState(MainFlow.State.Miss);
            DOVirtual.DelayedCall(2.5f, () =>
            {
                ComeBackPlayer();
            });
        }
    }

    public void AfterWatchAdComeBack()
    {
        // Every weapon under m_WeaponParent gets RestoreHp(-1), and one bomb is added.
        foreach (Transform tr in m_WeaponParent)
        {
            WeaponData data = tr.GetComponent<WeaponData>();
            if (data)
            {
                data.RestoreHp(-1);
            }
        }

        m_BombNum++;
        UpdateBombText();
        EffectMgr.I.PlayEffect(MAIN_EFFECT.ResurrectComeBack, PlayerControler.I.GetPlayerTransf.position);
        SoundMgr.I.PlaySe(SeType.ComeBack);
        MainFlow.I.ChangeState(MainFlow.State.Miss);
        SoundMgr.I.FadeRePlayBgmAndEnv(1f);
        DOVirtual.DelayedCall(1f, () =>
        {
            ComeBackPlayer();
        });
    }

    public void RcvDebug(MainDebug _type)
    {
        switch (_type)
        {
            case MainDebug.AddRemain:
                m_PlayerRemain++;
                MainBinder.I.m_PlayerHp.text = m_PlayerRemain.ToString();
                break;

            case MainDebug.ManyWeapon:
                m_DebugManyWeapon = true;
                break;

            case MainDebug.Score_x100:
                m_DebugScorex100 = true;
                break;

            case MainDebug.Money_x100:
                m_DebugMoneyx100 = true;
                break;

            default:
                break;
        }
    }

    private void ComeBackPlayer()
    {
        m_SieldTranf.gameObject.SetActive(true);
        MainFlow.I.ChangeState(MainFlow.State.Gaming);
        MainBinder.I.m_PlayerSpriteObj.SetActive(true);
        // An alarm sounds when the player returns with no spare lives.
        if (m_PlayerRemain == 0)
        {
            SoundMgr.I.PlaySe(SeType.Alarm);
        }

        // Invincibility ends after TIME_NO_DAMAGE plus the LongShield extra (2 s with that
        // support); SetUpdate(false) runs this delay on scaled time.
        DOVirtual.DelayedCall(CommonDefine.TIME_NO_DAMAGE + m_AddTimetoShield, () =>
        {
            EndNoDamage();
        }).SetUpdate(false);
    }

    private void EndNoDamage()
    {
        m_IsNoDamage = false;
        m_SieldTranf.gameObject.SetActive(false);
    }

    public void ActivteStageItemEffect(Vector2 _pos)
    {
        // Picks uniformly over every ITEM_EFFECT value; a value not handled below leaves the log
        // empty.
        ITEM_EFFECT itemEffect = (ITEM_EFFECT)UnityEngine.Random.Range(0, System.Enum.GetValues(typeof(ITEM_EFFECT)).Length);
        string log = string.Empty;
        switch (itemEffect)
        {
            case ITEM_EFFECT.AddBomb:
                m_BombNum++;
                UpdateBombText();
                log = "+ BOMB!";
                break;

            case ITEM_EFFECT.AddCash:
                // Random.Range(1, 7) gives 1..6, so the cash is 350 to 600 in steps of 50.
                int val = 300 + (UnityEngine.Random.Range(1, 7) * 50);
                m_Cash += val;
                UpdateMoney();
                log = "+" + val + " CASH!";
                break;

            case ITEM_EFFECT.AddScore:
                // 4000 + 1000 per stage, so 7000 on stage 3; it goes into the stage score and so
                // is later multiplied by the stage rate.
                int addscore = 4000 + 1000 * CurrentStageNo;
                m_StageScore += addscore;
                UpdateStageScore();
                log = "+" + addscore + " SCORE!";
                break;

            case ITEM_EFFECT.Repair:
                foreach (Transform tr in m_WeaponParent)
                {
                    WeaponData wdata = tr.GetComponent<WeaponData>();
                    if (wdata)
                    {
                        wdata.RestoreHp(1);
                    }
                }
                log = "REPAIR!";
                break;

            case ITEM_EFFECT.SpawnWeapon:
                StageMgr.I.SpawnWeapon(_pos);
                log = "FIND WEAPON!";
                break;

            case ITEM_EFFECT.WeaponSlot:
                // Raises the cap only; SetWeaponNum's count is unchanged.
                m_MaxEquipWeapon += 2;
                log = "+2 SLOT!";
                MainBinder.I.m_WeaponStats.UpdateSetStats();
                break;

            case ITEM_EFFECT.AddDrone:
                log = "+ DRONE!";
                SetDroneButton(1);
                break;

            default:
                break;
        }

        SoundMgr.I.PlaySe(SeType.BreakStageItem);
        SoundMgr.I.PlaySe(SeType.GetStageItem);
        DoMinSound(1f);
        UiMainPlayerLog.I.SetLog(log);
    }

    public void SetDrone(DRONE_TYPE _type)
    {
        Vector2 pos = PlayerControler.I.GetPlayerTransf.position;
        // Drone prefab indexed by (int)DRONE_TYPE, spawned at the player under StageMgr's weapon
        // parent and started with m_DroneEffect.
        GameObject gObj = Instantiate(m_DroneDataArray[(int)_type].Prefab, pos, Quaternion.identity, StageMgr.I.m_WeaponParent);
        DroneData dData = gObj.GetComponent<DroneData>();
        if (dData)
        {
            dData.StartDrone(m_DroneEffect);
        }
        else
        {
            Destroy(gObj);
        }
    }

    public void FuncDrone(DroneData _data)
    {
        SoundMgr.I.PlaySe(SeType.SetWeaponPowerUp);
        switch (_data.m_DroneType)
        {
            // A decoy draws enemy targeting; a cash drone doubles the drop chance multiplier. Each
            // replaces any earlier drone of its type as the current one.
            case DRONE_TYPE.Decoy:
                m_CurrentDecoyDrone = _data;
                m_EnemyTargetTransf = _data.transform;
                break;

            case DRONE_TYPE.Cash:
                UiMainPlayerLog.I.SetLog("CASH RUSH!");
                m_CurrentCashDrone = _data;
                m_CashDroneRate = 2f;
                break;

            case DRONE_TYPE.Repair:
                SoundMgr.I.PlaySe(SeType.GetStageItem);
                // Repairs at most (int)(5 × drone effect) weapons, so effect 1.5 heals up to 7,
                // each by 1 Hp in child order.
                int limit = (int)(5 * m_DroneEffect);
                int count = 0;
                foreach (Transform tr in m_WeaponParent)
                {
                    WeaponData wdata = tr.GetComponent<WeaponData>();
                    if (wdata && count < limit)
                    {
                        wdata.RestoreHp(1);
                        count++;
                    }
                }
                UiMainPlayerLog.I.SetLog("Repair " + count + " Weapons");
                break;

            default:
                break;
        }
    }

    public void FuncEndDrone(DroneData _data)
    {
        switch (_data.m_DroneType)
        {
            case DRONE_TYPE.Decoy:
                // Only the drone recorded as current reverts the effect, so an older drone ending
                // does not cancel a newer one's effect.
                if (m_CurrentDecoyDrone == _data)
                {
                    m_EnemyTargetTransf = PlayerControler.I.GetPlayerTransf;
                }
                break;

            case DRONE_TYPE.Cash:
                if (m_CurrentCashDrone == _data)
                {
                    m_CashDroneRate = 1f;
                }
                break;

            default:
                break;
        }
    }

    public int CurrentStageNo
    {
        get { return m_CurrentStageNo; }
    }

    public Transform EnemyTargetTransf
    {
        get { return m_EnemyTargetTransf; }
    }

    public bool IsNoDamage
    {
        get { return m_IsNoDamage; }
    }

    public float StageTimer { get { return m_StageTimer; } }

    public float MoveSpeedRate { get { return m_MoveSpeedRate; } }

    /// <summary>
    /// Start at the defaults; InitMain replaces them with upgrade-scaled values.
    /// </summary>
    float m_BombRange = CommonDefine.BOMB_DEFAULT_RANGE;
    public float TimeBombTIme { get { return m_BombTime; } }
    float m_BombTime = CommonDefine.BOMB_DEFAULT_TIME;

    // 武器のダメージ
    public int GetWeaponsDamage(WEAPON_TYPE _type)
    {
        // Table damage times the support rate, truncated: 15 × 1.25 gives 18; the debug switch
        // forces 0.
        int damage = m_AllWeaponDamages[(int)_type];

        // サポートでのダメージアップ
        damage = (int)(damage * m_AttackDamageRate);

        // デバッグ
        if (I.m_NoDeathEnemy)
        {
            damage = 0;
        }

        return damage;
    }
    public int GetBombDamage()
    {
        // Fixed 99999 base, scaled by the attack support rate.
        int damage = 99999;
        damage = (int)(damage * m_AttackDamageRate);
        return damage;
    }

    public float GetWeaponsBulletMoveSpeed(WEAPON_TYPE _type)
    {
        WeaponParam param = MasterData.I.GetWeaponParam(_type);
        if (param == null)
        {
            // Falls back to 30 when the master has no entry; otherwise the speed is truncated to a
            // whole number.
            return 30f;
        }

        return (int)MasterData.I.GetWeaponParam(_type).MoveSpeed;
    }

    public int Score { get { return m_Score; } }
    public int Cash { get { return m_Cash; } }
    public int TempScore
    {
        get
        {
            return m_TempScore;
        }
        // Setters write the score texts so DOTween's counting tweens in StartUpdateScore drive the
        // display.
        set
        {
            m_TempScore = value;
            m_ScoreText.text = m_TempScore.ToString();
        }
    }
    public int TempStageScore
    {
        get
        {
            return m_TempStageScore;
        }
        set
        {
            m_TempStageScore = value;
            m_StageScoreText.text = m_TempStageScore.ToString();
        }
    }

    public float RateFindWeapon { get { return m_RateFindWeapon; } }

    public float GetAppearanceRate(WEAPON_TYPE _type)
    {
        return m_AllWeaponArrearanceRate[(int)_type];
    }

    public float GetValue01(WEAPON_TYPE _type)
    {
        return m_AllWeaponValue01[(int)_type];
    }

    public float GetValue02(WEAPON_TYPE _type)
    {
        return m_AllWeaponValue02[(int)_type];
    }

    public int EquipedWeaponNum { get { return m_EquipedWeaponNum; } }

    public int EquipWeaponMax { get { return m_MaxEquipWeapon; } }
    /// <summary>
    /// True while non-main weapons are below the cap: with a cap of 4 and 4 equipped it is false.
    /// </summary>
    public bool CanEquip
    {
        get
        {
            return EquipedWeaponNum < EquipWeaponMax;
        }
    }
}
