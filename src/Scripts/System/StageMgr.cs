/*
 * Runs the play field as a scene singleton that other scripts reach through I. SetStage is the
 * entry point for both modes. Voyage mode picks a random layout and then leaves timed coroutines
 * to keep spawning weapons, items, supernovas and random events. Stage mode loads or generates a
 * StageData, resets weapons, items and the bomb, and relies on CheckSpawnEnemy being called
 * repeatedly to start enemy-group coroutines as the stage timer advances. m_CurrentStageData,
 * m_EnemyHpRate and the recoloured shared materials are the state that the rest of the game reads
 * back through the properties at the end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StageMgr : MonoBehaviour
{
    public static StageMgr I { get; private set; }

    [SerializeField] GameObject[] m_StageObjArray;
    [SerializeField] StageData[] m_StageDataArray;
    StageData m_CurrentStageData;
    [SerializeField] Transform m_MinPos;
    [SerializeField] Transform m_MaxPos;
    [SerializeField]
    GameObject[] m_WeaponPrefab;
    [SerializeField]
    public Transform m_WeaponParent;
    [SerializeField] Transform m_StageObjParent;
    GameObject m_StageObj;
    /// <summary>
    /// Holds one slot per enemy group of the current stage, indexed like m_EnemyGroups, so the next
    /// SetStage can stop every group still spawning.
    /// </summary>
    Coroutine[] m_SpawningCorutine;
    [SerializeField] StageBomb m_StageBomb;
    [SerializeField]
    GameObject m_StageItemPrefab;
    /// <summary>
    /// While true, SpawnItem places nothing. It is set here once an item has been placed.
    /// </summary>
    public bool m_VoyageStageItemIsEnable;

    /// <summary>
    /// Holds the last voyage boss. The boss counts as alive only while this is non-null and active,
    /// which gates both HuntBoss events and SpawnBossVoyage.
    /// </summary>
    GameObject m_BossObjCash;

    public EnemyGroupData[] m_EndlessEnemyGroupArray;

    /// <summary>
    /// These are shared material assets, so setting their colour recolours every renderer that uses
    /// them at once.
    /// </summary>
    [SerializeField] Material m_WeaponMaterial;
    [SerializeField] Material m_CashMaterial;
    [SerializeField] Material m_BulletMaterial;
    [SerializeField] Material m_EnemyMaterialMain;
    [SerializeField] Material m_EnemyMaterialSub;
    [SerializeField] Material m_WarmBodyMaterial;
    [SerializeField] Material m_WarmCollMaterial;
    [SerializeField] SpriteRenderer m_GoundSprite;
    [SerializeField] SpriteRenderer[] m_ChangeColorSpriteArray;
    [SerializeField] Text[] m_ChangeColorTextArray;
    [SerializeField] Image[] m_ChangeColorImageArray;
    [SerializeField] ParticleSystem[] m_ChangeColorParticleArray;
    [SerializeField] Image m_TimeBarImage;
    Color m_EnemyColor = Color.white;
    Color m_GroundColor = Color.white;
    Color m_PlayerColor = Color.white;
    [SerializeField]
    List<Image> m_DroneButtonImage = new List<Image>();

    [SerializeField] StageData[] m_VoyageStageData;

    [SerializeField] GameObject m_RescuePosPrefab;
    [SerializeField] GameObject m_TreasurePrefab;
    [SerializeField] GameObject m_PiratePrefab;
    [SerializeField] EnemyGroupData[] m_VoyageSpGroupArray;
    [SerializeField] GameObject m_SupernovaPrefab;

    public float m_VoyageEnemySpawnTime = 10;
    public float m_VoyageNovaTime = 10;
    public int m_VoyageEnemyCount;

    /// <summary>
    /// Accumulates SelnobexTime.GetWorldSpeed() on each boss-stage CheckSpawnEnemy call and resets
    /// when an extra group is launched.
    /// </summary>
    float m_BossStageTimer;
    /// <summary>
    /// Multiplier read by spawned objects such as StageObj. In endless play it carries over between
    /// stages and only grows. In voyage mode it is rebuilt from the kill count.
    /// </summary>
    float m_EnemyHpRate = 1;
    bool m_IsEndless;

    /// <summary>
    /// Starts at 5 and gains one on every endless stage number divisible by 5.
    /// </summary>
    int m_EndlessGroupNum = 5;

    [SerializeField] float m_BossStageSpawnEnemyInterval = 10;

    void Awake()
    {
        if (I != null)
        {
            Destroy(gameObject);
            return;
        }
        I = this;
    }

    /// <summary>
    /// Both branches set m_CurrentStageData before SetStageColor reads it. In voyage mode each call
    /// starts another set of endless coroutines, so this mode expects a single call.
    /// </summary>
    public void SetStage()
    {
        if (GameArchive.I.IsModeVoyage)
        {
            m_CurrentStageData = m_VoyageStageData[Random.Range(0, m_VoyageStageData.Length)];
            m_VoyageEnemySpawnTime = CommonDefine.INTERVAL_VOYAGE_ENEMY;
            // Rerolled after each supernova in SpawnNovaCycle.
            m_VoyageNovaTime = Random.Range(CommonDefine.VOYAGE_NOVA_TIME_MIN, CommonDefine.VOYAGE_NOVA_TIME_MAX);

            SetStageColor();
            SpawnWeaponVoyage();
            SpawnWeaponVoyage();
            SpawnWeaponVoyage();
            SpawnWeaponVoyage();
            // Four immediate weapon rolls seed the field. Each roll succeeds only at the
            // find-weapon rate, so the field can start with no weapons.
            StartCoroutine(EnemyMgr.I.SpawnCycleModeVoyage());
            StartCoroutine(SpawnWeaponCycle());
            StartCoroutine(VoyageEventCycle());
            StartCoroutine(SpawnItemCycle());
            StartCoroutine(SpawnNovaCycle());
            SetStageBomb();
        }
        else
        {
            // 生成中の敵生成コルーチンを止める
            if (m_SpawningCorutine != null)
            {
                for (int i = 0; i < m_SpawningCorutine.Length; i++)
                {
                    if (m_SpawningCorutine[i] == null)
                    {
                        continue;
                    }

                    StopCoroutine(m_SpawningCorutine[i]);
                }
            }

            // A stage number at or past the end of m_StageDataArray switches to generated endless
            // stages.
            int stage = MainManager.I.CurrentStageNo;
            if (stage >= m_StageDataArray.Length)//配列の長さ以上にステージが進行していたら
            {
                m_IsEndless = true;
                // The two counters grow on different cycles. For example, stage 15 both adds a
                // group and adds 0.1 to the HP rate, while stage 9 only adds 0.1.
                if(stage % 5 == 0)
                {
                    m_EndlessGroupNum++;
                }
                if(stage % 3 == 0)
                {
                    m_EnemyHpRate += 0.1f;
                }
                m_CurrentStageData = GenerateEndlessStageData();
            }
            else
            {
                m_CurrentStageData = m_StageDataArray[stage];
                m_EnemyHpRate = m_StageDataArray[stage].m_EnemyHpRate;
                // Designer values are kept within 1 to 10. For example, a stage entry of 0.5
                // becomes 1.
                m_EnemyHpRate = Mathf.Clamp(m_EnemyHpRate, 1f, 10f);
            }


            // A boss stage places the boss straight away at a random corner. Extra groups then
            // come from CheckSpawnEnemy's timer.
            if (m_CurrentStageData.IsBossStage)
            {
                m_BossStageTimer = 0;
                EnemyMgr.I.SpawnEnemy(EnemyNo.BossCircle, ENEMY_SPAWN_AREA.RandomCorner, 0);
            }

            // The array is sized from the new stage's groups, so a generated boss stage (one
            // group) gets exactly the one slot that CheckSpawnEnemy reuses.
            m_SpawningCorutine = new Coroutine[m_CurrentStageData.m_EnemyGroups.Length];


            // The weapon parent also holds stage items, so this clears leftover items too before
            // new weapons and items spawn.
            DeleteWeapon();
            SpawnWeapon();
            SpawnItem();
            SetStageBomb();
            MainManager.I.SetStageTimer();

            SetStageColor();
        }
    }

    /// <summary>
    /// Copies the palette from m_CurrentStageData into the shared materials and the listed UI and
    /// scene elements. Enemy sub and worm-body colours are the enemy colour blended 40% toward
    /// white.
    /// </summary>
    void SetStageColor()
    {
        m_EnemyColor = m_CurrentStageData.m_EnemyColor;
        m_GroundColor = m_CurrentStageData.m_GroundColor;
        m_PlayerColor = m_CurrentStageData.m_PlayerColor;
        m_EnemyMaterialMain.color = m_EnemyColor;
        m_EnemyMaterialSub.color = Color.Lerp(m_EnemyColor , Color.white , 0.4f);
        m_WarmBodyMaterial.color = Color.Lerp(m_EnemyColor, Color.white, 0.4f);
        m_WarmCollMaterial.color = m_EnemyColor;
        m_GoundSprite.color = m_GroundColor;
        m_WeaponMaterial.color = m_PlayerColor;
        m_BulletMaterial.color = m_PlayerColor;

        // The cash material is white in voyage mode and black otherwise, independent of the
        // palette.
        if (GameArchive.I.IsModeVoyage)
        {
            m_CashMaterial.color = Color.white;
        }
        else
        {
            m_CashMaterial.color = Color.black;
        }

        for (int i = 0; i < m_ChangeColorSpriteArray.Length; i++)
        {
            m_ChangeColorSpriteArray[i].color = m_PlayerColor;
        }

        for (int i = 0; i < m_ChangeColorTextArray.Length; i++)
        {
            m_ChangeColorTextArray[i].color = m_PlayerColor;
        }

        for (int i = 0; i < m_ChangeColorImageArray.Length; i++)
        {
            m_ChangeColorImageArray[i].color = m_PlayerColor;
        }

        for (int i = 0; i < m_ChangeColorParticleArray.Length; i++)
        {
            // Only the start colour changes, so particles already emitted keep their old colour.
            m_ChangeColorParticleArray[i].startColor = m_PlayerColor;
        }

        m_TimeBarImage.color = m_GroundColor;
        if(m_DroneButtonImage.Count > 0)
        {
            for (int i = 0; i < m_DroneButtonImage.Count; i++)
            {
                m_DroneButtonImage[i].color = m_PlayerColor;
            }
        }

        // Runs after the colours are applied so the weapon stats display is refreshed for the new
        // stage.
        MainBinder.I.m_WeaponStats.UpdateSetStats();
    }

    /// <summary>
    /// Colours a newly created drone button at once and keeps it, so later SetStageColor calls
    /// recolour it as well.
    /// </summary>
    public void AddDroneButtonImage(Image _image)
    {
        _image.color = m_PlayerColor;
        m_DroneButtonImage.Add(_image);
    }

    /// <summary>
    /// Each 50 voyage kills add 0.2 to the HP rate. For example, 120 kills gives 120 / 50 = 2, so
    /// the rate is 1.4. The value is recomputed from the count rather than added to.
    /// </summary>
    public void CountUpVoyageEnemy()
    {
        m_VoyageEnemyCount++;
        int activeCount = m_VoyageEnemyCount / 50;
        m_EnemyHpRate = 1 + (0.2f * activeCount);
    }

    /// <summary>
    /// ボスステージなら背景のステージ生成物を変える
    /// </summary>
    public void ChangeStageObj()
    {
        if (GameArchive.I.IsModeVoyage)
        {
            return;
        }
        int stageNum = MainManager.I.CurrentStageNo;
        bool isBossStage = false;
        // Only odd stage numbers qualify. On Normal difficulty nothing changes. Other difficulties
        // qualify past stage 10, and GaracticAce qualifies on any odd stage, so stage 13 on a
        // non-Normal difficulty swaps the object and stage 7 swaps only on GaracticAce.
        if (stageNum % 2 == 1)
        {
            if(GameArchive.I.CurrentDifficulty == DIFFICULTY.Normal)
            {

            }
            else if (stageNum > 10)
            {
                isBossStage = true;
            }
            else if(GameArchive.I.CurrentDifficulty == DIFFICULTY.GaracticAce)
            {
                isBossStage = true;
            }
        }
        if (isBossStage)
        {
            // The previous background object is destroyed first so only one exists under
            // m_StageObjParent.
            if (m_StageObj)
            {
                Destroy(m_StageObj);
            }
            m_StageObj = Instantiate(m_StageObjArray[Random.Range(0, m_StageObjArray.Length)], m_StageObjParent, false);
        }

    }

    /// <summary>
    /// Runs until the object is destroyed or the coroutine is stopped, rolling one voyage weapon
    /// per interval.
    /// </summary>
    IEnumerator SpawnWeaponCycle()
    {
        while (true)
        {
            yield return new WaitForSeconds(CommonDefine.INTERVAL_VOYAGE_WEAPON);
            SpawnWeaponVoyage();
        }
    }

    IEnumerator SpawnNovaCycle()
    {
        while (true)
        {
            yield return new WaitForSeconds(m_VoyageNovaTime);

            SpawnNovaVoyage();

            // The next wait is drawn fresh, so supernova gaps vary between the two CommonDefine
            // bounds.
            m_VoyageNovaTime = Random.Range(CommonDefine.VOYAGE_NOVA_TIME_MIN, CommonDefine.VOYAGE_NOVA_TIME_MAX);
        }
    }

    IEnumerator SpawnItemCycle()
    {
        while (true)
        {
            yield return new WaitForSeconds(CommonDefine.INTERVAL_VOYAGE_ITEM);
            SpawnItem();
        }
    }

    /// <summary>
    /// Each interval shortens the voyage enemy spawn time by 0.03, kept between 0.1 and 10, then
    /// fires one random event.
    /// </summary>
    IEnumerator VoyageEventCycle()
    {
        while (true)
        {
            yield return new WaitForSeconds(CommonDefine.INTERVAL_VOYAGE_EVENT);
            m_VoyageEnemySpawnTime = Mathf.Clamp(m_VoyageEnemySpawnTime - 0.03f, 0.1f, 10);
            bool _canBossSpawn = false;
            if (m_BossObjCash == null)
            {
                _canBossSpawn = true;
            }
            else if (!m_BossObjCash.activeSelf)
            {
                _canBossSpawn = true;
            }

            List<int> _rndEventList = new List<int>();

            // The loop index is cast back to VOYAGE_EVENT, so the enum's values must run 0..n-1 in
            // order. HuntBoss is left out of the draw while a boss is alive.
            for (int i = 0; i < System.Enum.GetValues(typeof(VOYAGE_EVENT)).Length; i++)
            {
                if(!_canBossSpawn && i == (int)VOYAGE_EVENT.HuntBoss)
                {
                    continue;
                }
                _rndEventList.Add(i);
            }

            int _rndNo = _rndEventList[Random.Range(0, _rndEventList.Count)];

            VOYAGE_EVENT _event = (VOYAGE_EVENT)_rndNo;
            switch (_event)
            {
                case VOYAGE_EVENT.Rescue:
                    SpawnRescuePod();
                    // The first Rescue or Treasure event switches the game into its tutorial state
                    // and opens the matching panel, but only while that tutorial flag is unset.
                    if (!LocalDataMgr.I.m_TutorialData.m_TutoRescue)
                    {
                        MainFlow.I.ChangeState(MainFlow.State.Tutorial);
                        UiMainTutorial.I.OpenPanel(UiMainTutorial.State.Rescue);
                    }
                    break;

                case VOYAGE_EVENT.HuntBoss:
                    SpawnBossVoyage();
                    break;

                case VOYAGE_EVENT.Bounty:
                    SpawnPirate();
                    break;

                case VOYAGE_EVENT.TreasureHunt:
                    SpawnTreasure();
                    if (!LocalDataMgr.I.m_TutorialData.m_TutoTreasure)
                    {
                        MainFlow.I.ChangeState(MainFlow.State.Tutorial);
                        UiMainTutorial.I.OpenPanel(UiMainTutorial.State.Treasure);
                    }
                    break;
            }
        }
    }

    #region Endless()

    /// <summary>
    /// Builds a StageData for stages past the designed list. Every fifth stage number is a
    /// 10-second boss stage with a single group slot. Other stages run 30 seconds with
    /// m_EndlessGroupNum groups drawn from m_EndlessEnemyGroupArray.
    /// </summary>
    StageData GenerateEndlessStageData()
    {
        StageData result = new StageData();
        if (MainManager.I.CurrentStageNo % 5 == 0)
        {
            result.IsBossStage = true;
            result.Timer = 10;
        }
        else
        {
            result.IsBossStage = false;
            result.Timer = 30;
        }
        int groupNum = m_EndlessGroupNum;

        EnemyGroupData[] groups;
        if (result.IsBossStage)
        {
            // The single slot is left unfilled. Boss-stage groups are started later by
            // CheckSpawnEnemy's timer.
            groups = new EnemyGroupData[1];
        }
        else
        {
            groups = new EnemyGroupData[groupNum];
            List<int> indexList = new List<int>();
            for (int i = 0; i < m_EndlessEnemyGroupArray.Length; i++)
            {
                indexList.Add(i);
            }
            for (int numOfIndex = 0; numOfIndex < groupNum; numOfIndex++)
            {
                int random = indexList[Random.Range(0, indexList.Count)];
                EnemyGroupData data = m_EndlessEnemyGroupArray[random];
                // After one pick, a Rotater or MiniRotater entry is removed from the pool, so each
                // such entry appears at most once per stage. Other entries can repeat.
                if (data.m_EnemyNo == EnemyNo.Rotater || data.m_EnemyNo == EnemyNo.MiniRotater)
                {
                    indexList.Remove(random);
                }
                // Groups start evenly across the timer, and the first is pushed back three
                // seconds. For example, a timer of 30 with 5 groups gives start times 3, 6, 12, 18
                // and 24.
                data.m_StartTime = (result.Timer / groupNum) * numOfIndex;
                if (numOfIndex == 0)
                {
                    data.m_StartTime += 3;
                }
                // Resetting the started flag and count lets CheckSpawnEnemy launch the entry again
                // on this stage.
                data.m_WasStarted = false;
                data.m_Count = 0;
                groups[numOfIndex] = data;
            }
        }

        result.m_EnemyGroups = groups;

        // One palette index is used for all three colours so they stay a matching set.
        int colorRandom = Random.Range(0, GameArchive.I.m_PaletteArray.Length);
        result.m_GroundColor = GameArchive.I.m_PaletteArray[colorRandom].m_GroundColor;
        result.m_PlayerColor = GameArchive.I.m_PaletteArray[colorRandom].m_PlayerColor;
        result.m_EnemyColor = GameArchive.I.m_PaletteArray[colorRandom].m_EnemyColor;

        return result;
    }
    #endregion

    void DeleteWeapon()
    {
        foreach (Transform child in m_WeaponParent)
        {
            Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// Places at most one stage item. The item is placed only when the percent roll passes and the
    /// flag is clear, and always at least 5 units from the player.
    /// </summary>
    void SpawnItem()
    {
        if (m_VoyageStageItemIsEnable)
        {
            return;
        }
        if (Random.Range(0f, 100f) < CommonDefine.RATE_APPEAR_STAGE_ITEM)
        {
            float distance = 0;
            Vector2 spawnPos = Vector2.zero;
            // Positions inside the stage bounds are redrawn until one is 5 or more units from the
            // player.
            while (distance < 5f)
            {
                spawnPos = new Vector2(
                Random.Range(StageMinPos.x, StageMaxPos.x),
                Random.Range(StageMinPos.y, StageMaxPos.y));
                distance = Vector2.Distance(spawnPos, MainBinder.I.m_PlayerTransf.position);
            }
            GameObject item = Instantiate(m_StageItemPrefab, spawnPos, Quaternion.identity, m_WeaponParent);
            StageItem stageItem = item.GetComponent<StageItem>();
            if (stageItem)
            {
                int num = 10;

                if (GameArchive.I.IsModeVoyage)
                {
                    // In voyage mode the item value grows with equipped weapons, for example 3
                    // weapons gives 10 + 30 = 40. In stage mode it is ten times the stage number,
                    // for example stage 7 gives 70. Both are kept between 10 and 250.
                    num = Mathf.Clamp(10 + (MainManager.I.EquipedWeaponNum * 10), 10, 250);
                }
                else
                {
                    num = Mathf.Clamp(MainManager.I.CurrentStageNo * 10, 10, 250);
                }


                stageItem.SetItem(num);
                m_VoyageStageItemIsEnable = true;
            }
            else
            {
                // A prefab without StageItem is discarded, and the flag stays clear so a later
                // call can try again.
                Destroy(item);
            }
        }
    }

    /// <summary>
    /// Decides how many weapons appear, then spreads them over a 3 by 2 grid of the stage bounds,
    /// leaving out the cell the player stands in.
    /// </summary>
    void SpawnWeapon()
    {
        int spawnNum = 0;

        int max = CommonDefine.STAGE_WEAPON_MAX;
        // Past stage 9, fewer equipped weapons mean more rolls. For example, 4 equipped gives (10
        // - 4) / 2 = 3 extra rolls, capped at 5.
        if (MainManager.I.CurrentStageNo > 9)
        {
            int equiped = MainManager.I.EquipedWeaponNum;
            int plus = Mathf.Clamp((10 - equiped) / 2, 0, 5);
            max += plus;
        }

        // Each of the max rolls succeeds with this percent chance. If every roll fails, one weapon
        // still spawns.
        float rate = MainManager.I.RateFindWeapon + MainManager.I.m_AddRateFindWeapon;
        for (int i = 0; i < max; i++)
        {
            if (Random.Range(0f, 100f) < rate)
            {
                spawnNum++;
            }
        }

        if (spawnNum <= 0)
        {
            spawnNum = 1;
        }

        // debug
        if (MainManager.I.m_DebugManyWeapon)
        {
            spawnNum *= 5;
        }

        // Cells 0 to 2 are the bottom row left to right, and cells 3 to 5 are the top row.
        List<int> spawnIndexList = new List<int>();
        for (int i = 0; i < 6; i++)
        {
            spawnIndexList.Add(i);
        }
        float areaWidth = (StageMaxPos.x - StageMinPos.x) / 3;
        float areaHeight = (StageMaxPos.y - StageMinPos.y) / 2;

        Vector2 playerPos = PlayerControler.I.GetPlayerTransf.position;
        int playerAreaNum = 0;
        // The player's cell is row offset (0 or 3) plus column. For example, a player in the upper
        // half and middle third is in cell 4.
        if(playerPos.y > StageMinPos.y + areaHeight)
        {
            playerAreaNum = 3;
        }
        for (int i = 0; i < 4; i++)
        {
            if(playerPos.x < StageMinPos.x + (areaWidth * (i + 1)))
            {
                playerAreaNum += i;
                break;
            }
        }
        // Removing the player's cell means no weapon spawns directly on top of them.
        spawnIndexList.Remove(playerAreaNum);


        int typeNum = System.Enum.GetValues(typeof(WEAPON_TYPE)).Length;
        // Starts at 1, the fallback type. It is replaced by the first weapon's roll once a type is
        // drawn.
        int sameWeaponNo = 1;
        bool findSameWeapon = false;

        for (int i = 0; i < spawnNum; i++)
        {
            int num = 1;
            float r = Random.Range(0f, 100f);
            float rateTotal = 0;
            // With m_FindSameWeapon on, every weapon after the first copies the type chosen for
            // the first.
            if(i > 0 && MainManager.I.m_FindSameWeapon)
            {
                findSameWeapon = true;
            }
            if (findSameWeapon)
            {
                num = sameWeaponNo;
            }
            else
            {
                // Types from 2 upward are picked by cumulative appearance rate against r in 0 to
                // 100. For example, rates 30 and 20 with r = 40 select type 3. An r beyond the
                // total leaves type 1.
                for (int typeNo = 2; typeNo < typeNum; typeNo++)
                {
                    float appearanceRate = MainManager.I.GetAppearanceRate((WEAPON_TYPE)typeNo);
                    rateTotal += appearanceRate;
                    if (r < rateTotal)
                    {
                        num = typeNo;
                        sameWeaponNo = typeNo;
                        break;
                    }
                }
            }

            Vector2 spawnPosAdd = Vector2.zero;
            // Cells are drawn with replacement, so several weapons can share a cell, each at a
            // random point inside it.
            int index = spawnIndexList[Random.Range(0, spawnIndexList.Count)];
            int x = index % 3;
            int y = 0;
            if(index > 2)
            {
                y = 1;
            }
            spawnPosAdd.x = Random.Range(StageMinPos.x + areaWidth * x , StageMinPos.x + areaWidth * (x + 1));
            spawnPosAdd.y = Random.Range(StageMinPos.y + areaHeight * y, StageMinPos.y + areaHeight * ( y + 1));

            // The integer overload excludes 4, so the rotation is 0, 90, 180 or 270 degrees.
            float startAngle = Random.Range(0, 4) * 90;
            Instantiate(m_WeaponPrefab[num], spawnPosAdd, Quaternion.Euler(0, 0, startAngle), m_WeaponParent);
        }

    }

    public void SpawnWeaponVoyage()
    {
        if (Random.Range(0f, 100f) < MainManager.I.RateFindWeapon)
        {
            // Voyage weapons land 40 to 80 units from the player in one of the fixed directions
            // from RandomAroundPlayerPos.
            Vector2 spawnPos = RandomAroundPlayerPos(Random.Range(40f, 80f));

            SpawnWeapon(spawnPos);
        }
    }

    /// <summary>
    /// Rescue, treasure, pirate and supernova spawns share one pattern: place the prefab around the
    /// player at a set range, post a region-specific log line, and play an alarm sound.
    /// </summary>
    public void SpawnRescuePod()
    {
        Vector2 spawnPos = RandomAroundPlayerPos(100);
        Instantiate(m_RescuePosPrefab, spawnPos, Quaternion.identity);
        if (GameArchive.I.RegionIsJapan())
        {
            UiMainPlayerLog.I.SetLog("救難信号アリ");
        }
        else
        {
            UiMainPlayerLog.I.SetLog("Rescue Signal");
        }
        SoundMgr.I.PlaySe(SeType.AlarmSignal, 1f, 1f, 0);
    }

    public void SpawnTreasure()
    {
        Vector2 spawnPos = RandomAroundPlayerPos(Random.Range(250f,400f));
        Instantiate(m_TreasurePrefab, spawnPos, Quaternion.identity);
        if (GameArchive.I.RegionIsJapan())
        {
            UiMainPlayerLog.I.SetLog("トレジャー探査機キドウ");
        }
        else
        {
            UiMainPlayerLog.I.SetLog("Activated Treasure Scaner");
        }
        SoundMgr.I.PlaySe(SeType.AlarmSignal, 1f, 1f, 0);
    }

    public void SpawnPirate()
    {
        Vector2 spawnPos = RandomAroundPlayerPos(Random.Range(30f, 50f));
        Instantiate(m_PiratePrefab, spawnPos, Quaternion.identity);

        if (GameArchive.I.RegionIsJapan())
        {
            UiMainPlayerLog.I.SetLog("賞金首ガ逃走チュウ！\n処刑セヨ！");
        }
        else
        {
            UiMainPlayerLog.I.SetLog("Kill Pirate for Bounties!");
        }
        SoundMgr.I.PlaySe(SeType.Alarm, 1f, 1f, 0);
    }

    public void SpawnNovaVoyage()
    {
        Vector2 spawnPos = RandomAroundPlayerPos(Random.Range(40f, 60f));
        MainManager.I.DoMinSound(10f);

        SoundMgr.I.PlaySe(SeType.AlarmDanger, 1f, 1f, 0);
        SoundMgr.I.PlaySe(SeType.Supernova, 1f, 1f, 0);

        if (GameArchive.I.RegionIsJapan())
        {
            UiMainPlayerLog.I.SetLog("スーパーノヴァ接近中！\n回避セヨ！");

        }
        else
        {
            UiMainPlayerLog.I.SetLog("ESCAPE!\nSupernova Comin'!");
        }

        Instantiate(m_SupernovaPrefab, spawnPos, Quaternion.identity);

    }
    /// <summary>
    /// Spawns only while no voyage boss is alive, using the same test as VoyageEventCycle, and
    /// keeps the result for those checks.
    /// </summary>
    public void SpawnBossVoyage()
    {
        bool _canSpawn = false;
        if(m_BossObjCash == null)
        {
            _canSpawn = true;
        }
        else if(!m_BossObjCash.activeSelf)
        {
            _canSpawn = true;
        }

        if (_canSpawn)
        {
            SoundMgr.I.PlaySe(SeType.Alarm, 1f, 1f, 0);
            if (GameArchive.I.RegionIsJapan())
            {
                UiMainPlayerLog.I.SetLog("大型船ノ信号アリ");
            }
            else
            {
                UiMainPlayerLog.I.SetLog("Big Battleship Signal");
            }
            Vector2 spawnPos = RandomAroundPlayerPos(Random.Range(60f, 100f));

            m_BossObjCash = EnemyMgr.I.InstanceEnemy(EnemyNo.BossCircle, spawnPos);
        }

    }
    

    /// <summary>
    /// Returns a point on a circle of radius _radi around the player, in one of 20 directions 18
    /// degrees apart.
    /// </summary>
    public Vector2 RandomAroundPlayerPos(float _radi)
    {
        Vector2 result = Vector2.zero;
        int division = 20;
        int random = Random.Range(1, division + 1);
        result = PlayerControler.I.GetPlayerTransf.position;
        float rate = 360f / division;
        // The direction is 90 minus 18 times the draw. For example, a draw of 5 gives 0 degrees, a
        // point _radi to the right, and a draw of 20 gives -270 degrees, which is straight up.
        float rad = (90 - rate * random) * Mathf.Deg2Rad;
        result.x += _radi * Mathf.Cos(rad);
        result.y += _radi * Mathf.Sin(rad);
        return result;
    }

    /// <summary>
    /// Uses the same cumulative-rate pick as SpawnWeapon, with type 1 as the fallback, and places
    /// one weapon at _pos.
    /// </summary>
    public void SpawnWeapon(Vector2 _pos)
    {
        int type = 1;
        float random = Random.Range(0f, 100f);
        float rateTotal = 0;
        for (int typeNo = 2; typeNo < System.Enum.GetValues(typeof(WEAPON_TYPE)).Length; typeNo++)
        {
            float rate = MainManager.I.GetAppearanceRate((WEAPON_TYPE)typeNo);
            rateTotal += rate;
            if (random < rateTotal)
            {
                type = typeNo;
                break;
            }
        }
        float startAngle = Random.Range(0, 4) * 90;
        Instantiate(m_WeaponPrefab[type], _pos, Quaternion.Euler(0, 0, startAngle), m_WeaponParent);
    }

    /// <summary>
    /// Meant to be called repeatedly while a stage runs. Normal stages start each group once, when
    /// its start time passes. Boss stages keep launching random extra groups on a timer.
    /// </summary>
    public void CheckSpawnEnemy()
    {
        if (!GetCurrentStageData.IsBossStage)
        {
            // Timer minus StageTimer is the value compared with each group's start time. For
            // example, a timer of 30 and a StageTimer of 24 give 6, which exceeds a start time of
            // 3, so that group launches.
            float time = GetCurrentStageData.Timer - MainManager.I.StageTimer;

            for (int groupIndex = 0; groupIndex < GetCurrentStageData.m_EnemyGroups.Length; groupIndex++)
            {
                if (GetCurrentStageData.m_EnemyGroups[groupIndex].m_WasStarted)
                {
                    continue;
                }
                if (time <= GetCurrentStageData.m_EnemyGroups[groupIndex].m_StartTime)
                {
                    continue;
                }
                m_SpawningCorutine[groupIndex] =
                    StartCoroutine(EnemyMgr.I.SpawnCycle(GetCurrentStageData.m_EnemyGroups[groupIndex]));
                // Marking the group as started stops it launching again on later calls.
                GetCurrentStageData.m_EnemyGroups[groupIndex].m_WasStarted = true;
            }
        }
        else//ボススポーンステージ
        {
            m_BossStageTimer += SelnobexTime.GetWorldSpeed();
            if (m_BossStageTimer > m_BossStageSpawnEnemyInterval)
            {
                m_BossStageTimer = 0;
                // The random pick starts at index 1, so entry 0 of the endless array is never used
                // here.
                EnemyGroupData data =
                    m_EndlessEnemyGroupArray[Random.Range(1, m_EndlessEnemyGroupArray.Length)];
                // Slot 0 is reused, and its previous cycle is stopped first so only one extra
                // group spawns at a time.
                if (m_SpawningCorutine[0] != null)
                {
                    StopCoroutine(m_SpawningCorutine[0]);
                }
                m_SpawningCorutine[0] =
                    StartCoroutine(EnemyMgr.I.SpawnCycle(data));
            }
        }
    }

    /// <summary>
    /// The coroutine is not stored in m_SpawningCorutine, so SetStage does not stop it.
    /// </summary>
    public void SpawnVoyageEnemyGroup()
    {
        int result = Random.Range(0, m_VoyageSpGroupArray.Length);
        StartCoroutine(EnemyMgr.I.SpawnCycle(m_VoyageSpGroupArray[result]));
    }

    /// <summary>
    /// Places the bomb at a random point at least 5 units from the player, gives it a random scale
    /// between 5 and STAGE_BOMB_MAX_RANGE, and then re-enables and arms it.
    /// </summary>
    public void SetStageBomb()
    {
        m_StageBomb.gameObject.SetActive(false);
        float distance = 0;
        Vector2 spawnPos = Vector2.zero;
        while (distance < 5f)
        {
            spawnPos = new Vector2(
            Random.Range(StageMinPos.x, StageMaxPos.x),
            Random.Range(StageMinPos.y, StageMaxPos.y));
            distance = Vector2.Distance(spawnPos, MainBinder.I.m_PlayerTransf.position);
        }
        m_StageBomb.transform.position = spawnPos;
        m_StageBomb.transform.localScale = Vector3.one * Random.Range(5f, CommonDefine.STAGE_BOMB_MAX_RANGE);
        m_StageBomb.gameObject.SetActive(true);
        m_StageBomb.SetBomb();
    }

    public void DisableStageBomb()
    {
        m_StageBomb.gameObject.SetActive(false);
    }

    /// <summary>
    /// These are read from the marker transforms on every access, so moving the markers changes the
    /// stage bounds.
    /// </summary>
    public Vector2 StageMinPos { get { return m_MinPos.position; } }
    public Vector2 StageMaxPos { get { return m_MaxPos.position; } }
    public StageData GetCurrentStageData { get { return m_CurrentStageData; } }
    public float EnemyHpRate { get { return m_EnemyHpRate; } }

    /// <summary>
    /// Indexes the prefab array by the enum's numeric value, so prefab order must match
    /// WEAPON_TYPE.
    /// </summary>
    public GameObject GetWeaponPrefab(WEAPON_TYPE _type)
    {
        return m_WeaponPrefab[(int)_type];
    }
    public Color EnemyColor { get { return m_EnemyColor; } }
    public Color GroundColor { get { return m_GroundColor; } }
    public Color PlayerColor { get { return m_PlayerColor; } }
}
