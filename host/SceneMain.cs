using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// Scene_Main as Unity would load it: the flow and the managers, the stage, the camera, the player ship with its
// main cannon and weapon grid, the sticks and the panels, every serialized field set before Awake. The prefab
// templates and the stage table come from BuildMainPrefabs (SceneMainPrefabs.cs).
// Buttons: the object holding the script is named after it, so `push MainManager RcvUseBomb`,
// `push MainFlow PushPause`, `push UiPause PushResume`, `push UiResult PushedRetry`, `push DroneButton PushDroneButton`...
public static partial class Scenes
{
    // stage bounds (StageMgr.m_MinPos / m_MaxPos)
    static readonly Vector2 MAIN_STAGE_MIN = new Vector2(-24f, -15f);
    static readonly Vector2 MAIN_STAGE_MAX = new Vector2(24f, 15f);

    static void BuildMain()
    {
        // The templates and tables are built first, because the manager fields set at the end of
        // this method point into p.
        MainPrefabs p = BuildMainPrefabs();

        // ---- the flow and the managers first (their Start runs before the ship's weapons start) ----
        Build.Add<MainFlow>(Build.Obj("MainFlow"));
        MainManager manager = Build.Add<MainManager>(Build.Obj("MainManager"));
        StageMgr stageMgr = Build.Add<StageMgr>(Build.Obj("StageMgr"));
        EnemyMgr enemyMgr = Build.Add<EnemyMgr>(Build.Obj("EnemyMgr"));
        EffectMgr effectMgr = Build.Add<EffectMgr>(Build.Obj("EffectMgr"));
        MainBinder binder = Build.Add<MainBinder>(Build.Obj("MainBinder"));

        // ---- the world ----
        Transform bullets = Build.Obj("Bullets").transform;
        Transform money = Build.Obj("Money").transform;
        Transform enemies = Build.Obj("Enemies").transform;
        Transform stageWeapons = Build.Obj("StageWeapons").transform;
        Transform stageObjs = Build.Obj("StageObjs").transform;
        Transform spikes = Build.Obj("Spikes").transform;

        Transform stage = Build.Obj("Stage").transform;
        SpriteRenderer ground = Build.Add<SpriteRenderer>(Build.Obj("Ground", stage));
        ground.sprite = Build.Sprite("Ground");
        // Scales the ground to the bounds' size: 24 - (-24) = 48 wide and 15 - (-15) = 30 high.
        // Moving MAIN_STAGE_MIN or MAIN_STAGE_MAX changes both this and the MinPos/MaxPos markers.
        ground.transform.localScale = new Vector3(MAIN_STAGE_MAX.x - MAIN_STAGE_MIN.x, MAIN_STAGE_MAX.y - MAIN_STAGE_MIN.y, 1f);
        GameObject wall = Build.Obj("Wall", stage);
        Build.Add<SpriteRenderer>(wall).sprite = Build.Sprite("Wall");
        GameObject warpMask = Build.Obj("WarpGroundMask", stage);
        Build.Add<SpriteRenderer>(warpMask).sprite = Build.Sprite("WarpGroundMask");
        warpMask.SetActive(false);

        GameObject minMax = Build.Obj("StageMinMax");
        // These two markers are the transforms StageMgr gets as m_MinPos and m_MaxPos. Their
        // positions come from the same constants as the ground scale, so the two always agree.
        Transform minPos = Build.Obj("MinPos", minMax.transform, MAIN_STAGE_MIN).transform;
        Transform maxPos = Build.Obj("MaxPos", minMax.transform, MAIN_STAGE_MAX).transform;

        // the stage's bomb: goes off when a player attack touches it
        GameObject stageBombObj = Build.Obj("StageBomb");
        Build.Add<SpriteRenderer>(stageBombObj).sprite = Build.Sprite("StageBomb");
        Build.Coll(stageBombObj, 0.5f);
        StageBomb stageBomb = Build.Add<StageBomb>(stageBombObj);
        stageBombObj.SetActive(false);

        // the player's bomb (MainManager.m_BombTransf), hidden until the bomb button
        GameObject playerBombObj = Build.Obj("PlayerBomb");
        Build.Add<SpriteRenderer>(playerBombObj).sprite = Build.Sprite("PlayerBomb");
        Build.Coll(playerBombObj, 0.5f);
        // The same StageBomb script as the stage's bomb. m_IsPlayerBomb is the only setting that
        // tells the two apart.
        Build.Set(Build.Add<StageBomb>(playerBombObj), "m_IsPlayerBomb", true);
        playerBombObj.SetActive(false);

        // ---- the player ----
        GameObject player = Build.Obj("Player");
        PlayerControler controler = Build.Add<PlayerControler>(player);
        GameObject ship = Build.Obj("Ship", player.transform);
        GameObject shipSprite = Build.Obj("ShipSprite", ship.transform);
        SpriteRenderer shipSpriteR = Build.Add<SpriteRenderer>(shipSprite);
        shipSpriteR.sprite = Build.Sprite("ShipBody");
        // The tag sits on the sprite child, which also carries the ship's 0.5 collider, not on the
        // Player root.
        shipSprite.tag = "Player";
        Build.Coll(shipSprite, 0.5f);
        GameObject playerWeak = Build.Obj("PlayerWeak", player.transform);
        // A second, smaller circle (0.2 against the ship's 0.5). The debug panel also gets it as
        // m_PlayerWeak.
        Build.Coll(playerWeak, 0.2f);
        Transform weapons = Build.Obj("Weapons", ship.transform).transform;
        Transform setters = Build.Obj("WeaponSetters", ship.transform).transform;

        // the main cannon at the centre slot of the 11x11 grid (m_HaveWeapon[5, 5] = 1)
        GameObject cannon = Build.Obj("MainCannon", ship.transform);
        SpriteRenderer cannonSpriteR = Build.Add<SpriteRenderer>(cannon);
        cannonSpriteR.sprite = Build.Sprite("Weapon/SingleShot");
        GameObject cannonSensor = Build.Obj("MoneySensor", cannon.transform);
        // This cannon's sensor has radius 1.5. The weapon templates use 2 and pass false to
        // Build.Coll.
        Collider2D cannonSensorColl = Build.Coll(cannonSensor, 1.5f);
        WeaponData cannonData = Build.Add<WeaponData>(cannon);
        cannonData.m_WeaponType = WEAPON_TYPE.SingleShot;
        cannonData.m_MoneySensor = cannonSensorColl;
        cannonData.m_Transf = cannon.transform;
        cannonData.m_SpriteR = cannonSpriteR;
        cannonData.m_IsSet = true;
        cannonData.m_SettingIndexX = 5;
        cannonData.m_SettingIndexY = 5;
        ShotBullet cannonShot = Build.Add<ShotBullet>(cannon);
        Build.Set(cannonShot, "m_WeaponType", WEAPON_TYPE.SingleShot);
        // The same 0.3 s interval the SingleShot weapon template uses.
        Build.Set(cannonShot, "m_Interval", 0.3f);
        Build.Set(cannonShot, "m_BulletType", PLAYER_BULLET.SingleShot);

        // Shield, PlayerWeak and VoyageSensor hang off Player, not Ship. They move with the ship
        // but do not turn with it.
        GameObject shield = Build.Obj("Shield", player.transform);
        Build.Add<SpriteRenderer>(shield).sprite = Build.Sprite("Shield");
        shield.transform.localScale = Vector3.one * 2f;
        shield.SetActive(false);

        GameObject voyageSensor = Build.Obj("VoyageSensor", player.transform);
        Build.Add<ParticleSystem>(voyageSensor);
        SpriteRenderer sensorCircle = Build.Add<SpriteRenderer>(Build.Obj("Circle", voyageSensor.transform));
        sensorCircle.sprite = Build.Sprite("SensorCircle");
        Build.Set(Build.Add<VoyageSensor>(voyageSensor), "m_CircleSpriteR", sensorCircle);
        voyageSensor.SetActive(false);

        // Moving the root carries everything under Player. Rotating only Ship turns the sprite,
        // weapons, setters and cannon, but not the shield, weak point or voyage sensor.
        Build.Set(controler, "m_PlayerMoveTransf", player.transform);
        Build.Set(controler, "m_PlayerRotateTransf", ship.transform);
        Build.Set(controler, "m_MoveSpeed", 5f);

        // ---- the camera: a rig following the player, the camera under it ----
        GameObject rig = Build.Obj("CameraRig");
        FollowPos rigFollow = Build.Add<FollowPos>(rig);
        Build.Set(rigFollow, "m_Target", player.transform);
        // The camera sits under the rig that follows the player. The star and warp effects are
        // also under the rig, so they stay with the view.
        GameObject cameraObj = Build.Obj("Main Camera", rig.transform);
        // z = -10 puts the camera in front of the sprites at z = 0, since a Unity camera looks
        // along its +z.
        cameraObj.transform.localPosition = new Vector3(0f, 0f, -10f);
        cameraObj.tag = "MainCamera";
        Camera camera = Build.Add<Camera>(cameraObj);
        camera.fieldOfView = 60f;
        MainCameraAct cameraAct = Build.Add<MainCameraAct>(cameraObj);
        Build.Set(cameraAct, "m_CameraTransf", cameraObj.transform);
        Build.Set(cameraAct, "m_TargetTransf", player.transform);
        // In this scene both the normal target and the voyage target are the player. Only the
        // rates (0.5 and 1) differ.
        Build.Set(cameraAct, "m_TargetVoyageTransf", player.transform);
        Build.Set(cameraAct, "m_Rate", 0.5f);
        Build.Set(cameraAct, "m_RateVoyage", 1f);
        GameObject mainStars = Build.Obj("MainStarEffect", rig.transform);
        ParticleSystem mainStarsPs = Build.Add<ParticleSystem>(mainStars);
        mainStars.SetActive(false);
        GameObject voyageStars = Build.Obj("VoyageStarEffect", rig.transform);
        ParticleSystem voyageStarsPs = Build.Add<ParticleSystem>(voyageStars);
        voyageStars.SetActive(false);
        ParticleSystem warpEffect = Build.Add<ParticleSystem>(Build.Obj("WarpEffect", rig.transform));

        // the stage background: beats with the music, follows the player
        GameObject bg = Build.Obj("BackGroundEffect");
        ParticleSystem bgPs = Build.Add<ParticleSystem>(bg);
        SpriteRenderer bgSpriteR = Build.Add<SpriteRenderer>(bg);
        RythmParticle rythm = Build.Add<RythmParticle>(bg);
        Build.Set(rythm, "m_Particle", bgPs);
        Build.Set(rythm, "m_SpriteR", bgSpriteR);
        // Four sprites for RythmParticle to pick from. The renderer starts on the first of them,
        // Star01.
        Build.Set(rythm, "m_SpriteArray", new[] { Build.Sprite("BackGround/Star01"), Build.Sprite("BackGround/Star02"), Build.Sprite("BackGround/Star03"), Build.Sprite("BackGround/Star04") });
        Build.Set(rythm, "m_Interval", 0.5f);
        bgSpriteR.sprite = Build.Sprite("BackGround/Star01");
        FollowPos bgFollow = Build.Add<FollowPos>(bg);
        Build.Set(bgFollow, "m_Target", player.transform);

        // ---- the UI ----
        Transform canvas = Build.Obj("Canvas").transform;

        GameObject mainScore = Build.Obj("Score", canvas, 0f, 300f);
        Text scoreText = Build.Text("ScoreText", mainScore.transform, "0");
        GameObject stageScore = Build.Obj("StageScore", canvas, 0f, 260f);
        Text stageScoreText = Build.Text("StageScoreText", stageScore.transform, "0");
        Text stageRateText = Build.Text("StageRateText", stageScore.transform, "1");
        GameObject timeBar = Build.Obj("TimeBar", canvas, 0f, 330f);
        Image timeBarImage = Build.Image("TimeBarImage", timeBar.transform);
        timeBarImage.sprite = Build.Sprite("UI/Bar");
        Transform cash = Build.Obj("Cash", canvas, -300f, 300f).transform;
        Text cashText = Build.Text("CashText", cash, "0");
        Transform remain = Build.Obj("Remain", canvas, 300f, 300f).transform;
        Text remainText = Build.Text("RemainText", remain, "0");
        Image bombButton = Build.Image("BombButton", canvas);
        bombButton.transform.localPosition = new Vector3(300f, -100f, 0f);
        Text bombNumText = Build.Text("BombNumText", bombButton.transform, "0");
        Image pauseButton = Build.Image("PauseButton", canvas);
        pauseButton.transform.localPosition = new Vector3(330f, 330f, 0f);
        Text supportText = Build.Text("SupportText", canvas, "");
        supportText.transform.localPosition = new Vector3(-300f, 270f, 0f);
        Text zoneText = Build.Text("ZoneText", canvas, "");
        // This text is placed by anchoredPosition. The other HUD pieces use localPosition.
        zoneText.rectTransform.anchoredPosition = new Vector2(0f, -250f);

        Text stageItemText = Build.Text("StageItemText", canvas, "");
        // Keeps the item text 1.5 units above whatever it follows. It stays hidden until shown.
        RectFollowTransform itemFollow = Build.Add<RectFollowTransform>(stageItemText.gameObject);
        Build.Set(itemFollow, "m_Offset", new Vector3(0f, 1.5f, 0f));
        stageItemText.gameObject.SetActive(false);

        Transform droneButtons = Build.Obj("DroneButtons", canvas, -300f, -100f).transform;

        // fitted-weapon slots (one mark per slot, coloured while free)
        GameObject weaponStatsObj = Build.Obj("WeaponStats", canvas, 0f, -320f);
        UiWeaponStats weaponStats = Build.Add<UiWeaponStats>(weaponStatsObj);
        Transform slotMarks = Build.Obj("Slots", weaponStatsObj.transform).transform;
        // The slot mark is built under Build.Prefabs, so it never shows or wakes itself. It only
        // serves as UiWeaponStats' m_SetImage template, with marks placed under Slots.
        Image slotMark = Build.Image("Slot", Build.Prefabs);
        slotMark.sprite = Build.Sprite("UI/Slot");
        Build.Set(weaponStats, "m_SetImage", slotMark.gameObject);
        Build.Set(weaponStats, "m_ImageParent", slotMarks);

        // the player log: a line rising above the ship
        GameObject logObj = Build.Obj("PlayerLog", canvas);
        UiMainPlayerLog playerLog = Build.Add<UiMainPlayerLog>(logObj);
        Text logText = Build.Text("LogText", logObj.transform, "");
        logText.gameObject.SetActive(false);
        Build.Set(playerLog, "m_LogText", logText);
        Build.Set(playerLog, "m_TextRectTransf", logText.rectTransform);

        // the two virtual sticks
        GameObject sticks = Build.Obj("Sticks", canvas);
        MultiTouchReciever touch = Build.Add<MultiTouchReciever>(sticks);
        // The left stick moves and the right stick rotates (m_IsRotate). The array keeps left
        // first.
        TouchController left = Stick("LeftStick", sticks.transform, -300f, -250f, false);
        TouchController right = Stick("RightStick", sticks.transform, 300f, -250f, true);
        Build.Set(touch, "m_TouchControllers", new[] { left, right });

        MainTutorial(canvas);
        MainResurrection(canvas);
        MainPause(canvas);
        // The result panel gets the rig's FollowPos.
        MainResult(canvas, rigFollow);
        // The debug panel gets the player's weak point.
        MainDebugPanel(canvas, playerWeak);

        // ---- MainManager ----
        Build.Set(manager, "m_DistanceMaxEnemyAndWeapon", 10f);
        Build.Set(manager, "m_BulletDataArray", p.Bullets);
        Build.Set(manager, "m_BulletParent", bullets);
        Build.Set(manager, "m_BombTransf", playerBombObj.transform);
        Build.Set(manager, "m_DroneDataArray", p.Drones);
        Build.Set(manager, "m_WeaponParent", weapons);
        Build.Set(manager, "m_WeaponSetterPrefab", p.WeaponSetter);
        Build.Set(manager, "m_WeaponSetterParent", setters);
        Build.Set(manager, "m_SieldTranf", shield.transform);
        // Planet 1. Entry 0 of the stage table is never played.
        Build.Set(manager, "m_CurrentStageNo", 1);
        Build.Set(manager, "m_MoneyPrefab", p.Money);
        Build.Set(manager, "m_MoneyParent", money);
        Build.Set(manager, "m_ScoreText", scoreText);
        Build.Set(manager, "m_StageScoreText", stageScoreText);
        Build.Set(manager, "m_StageRateText", stageRateText);
        Build.Set(manager, "m_CashText", cashText);
        Build.Set(manager, "m_BombNumText", bombNumText);
        Build.Set(manager, "m_TimerBarImage", timeBarImage);
        Build.Set(manager, "m_SupportText", supportText);
        Build.Set(manager, "m_DroneButtonPrefab", p.DroneButton);
        Build.Set(manager, "m_DroneButtonParent", droneButtons);

        // ---- StageMgr ----
        Build.Set(stageMgr, "m_StageObjArray", p.StageObjs);
        Build.Set(stageMgr, "m_StageDataArray", p.Stages);
        Build.Set(stageMgr, "m_MinPos", minPos);
        Build.Set(stageMgr, "m_MaxPos", maxPos);
        Build.Set(stageMgr, "m_WeaponPrefab", p.Weapons);
        // m_WeaponParent, m_EndlessEnemyGroupArray and all MainBinder fields are assigned
        // directly, not through Build.Set.
        stageMgr.m_WeaponParent = stageWeapons;
        Build.Set(stageMgr, "m_StageObjParent", stageObjs);
        Build.Set(stageMgr, "m_StageBomb", stageBomb);
        Build.Set(stageMgr, "m_StageItemPrefab", p.StageItem);
        stageMgr.m_EndlessEnemyGroupArray = p.EndlessGroups;
        // Each MainMaterial call makes its own material, so none of these seven fields share one.
        Build.Set(stageMgr, "m_WeaponMaterial", MainMaterial("Weapon"));
        Build.Set(stageMgr, "m_CashMaterial", MainMaterial("Cash"));
        Build.Set(stageMgr, "m_BulletMaterial", MainMaterial("Bullet"));
        Build.Set(stageMgr, "m_EnemyMaterialMain", MainMaterial("EnemyMain"));
        Build.Set(stageMgr, "m_EnemyMaterialSub", MainMaterial("EnemySub"));
        Build.Set(stageMgr, "m_WarmBodyMaterial", MainMaterial("WarmBody"));
        Build.Set(stageMgr, "m_WarmCollMaterial", MainMaterial("WarmColl"));
        Build.Set(stageMgr, "m_GoundSprite", ground);
        // These GetComponent calls rely on components added earlier: the shield's SpriteRenderer,
        // and the Image that Stick puts on each stick's own object.
        Build.Set(stageMgr, "m_ChangeColorSpriteArray", new[] { shipSpriteR, shield.GetComponent<SpriteRenderer>() });
        // A HUD text or image added later joins this recolouring only if it is listed here.
        Build.Set(stageMgr, "m_ChangeColorTextArray", new[] { scoreText, stageScoreText, stageRateText, cashText, remainText, bombNumText, zoneText });
        Build.Set(stageMgr, "m_ChangeColorImageArray", new[] { bombButton, pauseButton, left.GetComponent<Image>(), right.GetComponent<Image>() });
        Build.Set(stageMgr, "m_ChangeColorParticleArray", new[] { bgPs, mainStarsPs, voyageStarsPs, warpEffect });
        Build.Set(stageMgr, "m_TimeBarImage", timeBarImage);
        // Starts as an empty list, not null.
        Build.Set(stageMgr, "m_DroneButtonImage", new List<Image>());
        Build.Set(stageMgr, "m_VoyageStageData", p.VoyageStages);
        Build.Set(stageMgr, "m_RescuePosPrefab", p.RescuePod);
        Build.Set(stageMgr, "m_TreasurePrefab", p.Treasure);
        Build.Set(stageMgr, "m_PiratePrefab", p.Pirate);
        Build.Set(stageMgr, "m_VoyageSpGroupArray", p.VoyageSpGroups);
        Build.Set(stageMgr, "m_SupernovaPrefab", p.Supernova);
        Build.Set(stageMgr, "m_BossStageSpawnEnemyInterval", 10f);

        // ---- EnemyMgr, EffectMgr ----
        Build.Set(enemyMgr, "m_TimeRhythm", 1f);
        Build.Set(enemyMgr, "m_EnemyData", p.Enemies);
        Build.Set(enemyMgr, "m_EnemyParent", enemies);
        Build.Set(enemyMgr, "m_RandomEnemyArray", p.RandomEnemies);
        Build.Set(enemyMgr, "m_VoyageEnemyArray", p.VoyageEnemies);
        Build.Set(effectMgr, "m_EffectPrefabs", p.Effects);
        Build.Set(effectMgr, "m_EnemyDeathPrefabs", p.EnemyDeathEffects);
        Build.Set(effectMgr, "m_EffectLifeTime", 2f);

        // ---- MainBinder ----
        binder.m_StageItemFollowText = itemFollow;
        binder.m_BackGroundEffect = rythm;
        binder.m_PlayerTransf = player.transform;
        binder.m_PlayerSpriteObj = shipSprite;
        binder.m_PlayerHp = remainText;
        binder.m_SpikeParentTranf = spikes;
        binder.m_MainCameraTransf = cameraObj.transform;
        binder.m_StageTransf = stage;
        binder.m_CameraFollowObj = rig.transform;
        binder.m_WallObj = wall.transform;
        binder.m_WarpGroundMaskTransf = warpMask.transform;
        binder.m_ZoneText = zoneText;
        binder.m_StageItemText = stageItemText;
        binder.m_VoyageStarEffect = voyageStars;
        binder.m_MainStarEffect = mainStars;
        binder.m_WarpEffect = warpEffect;
        binder.m_StageMinMaxTransf = minMax.transform;
        binder.m_StageScoreObj = stageScore;
        binder.m_TimeBarObj = timeBar;
        binder.m_MainScoreObj = mainScore;
        binder.m_WeaponSensorPrefab = p.WeaponSensor;
        binder.m_VoyageSensorTransf = voyageSensor.transform;
        binder.m_WeaponStats = weaponStats;
        binder.m_BackGroundEffectFollow = bgFollow;
    }

    static Material MainMaterial(string _name)
    {
        // A new, separate material whose only setting is its name.
        return new Material { name = _name };
    }

    static TouchController Stick(string _name, Transform _parent, float _x, float _y, bool _isRotate)
    {
        // The stick's Image and TouchController share one object, which m_ChangeColorImageArray
        // relies on.
        GameObject go = Build.Obj(_name, _parent, _x, _y);
        Build.Add<Image>(go).sprite = Build.Sprite("UI/Stick");
        TouchController stick = Build.Add<TouchController>(go);
        Build.Set(stick, "m_IsRotate", _isRotate);
        // The stick's reach is 100 UI units.
        Build.Set(stick, "m_Radius", 100f);
        return stick;
    }

    // a panel page holding one line of text, hidden until its state shows it
    static GameObject MainPage(string _name, Transform _parent, string _text)
    {
        GameObject page = Build.Obj(_name, _parent);
        Build.Image("Frame", page.transform).sprite = Build.Sprite("UI/Panel");
        Build.Text("Text", page.transform, _text);
        page.SetActive(false);
        return page;
    }

    static UiMainTutorial MainTutorial(Transform _canvas)
    {
        GameObject go = Build.Obj("UiMainTutorial", _canvas);
        UiMainTutorial tuto = Build.Add<UiMainTutorial>(go);
        Build.Set(tuto, "m_TutoMainObj", MainPage("TutoMain", go.transform,
            "Survive each planet until its timer runs out. Defeat enemies to score; your score moves over at the planet's rate. (PushOk)"));
        Build.Set(tuto, "m_TutoControlObj", MainPage("TutoControl", go.transform,
            "Left stick: move. Right stick: turn. Weapons fire by themselves. Fly a free slot onto a weapon to fit it; fitted weapons pick up cash. (PushOk)"));
        Build.Set(tuto, "m_TutoStageObj", MainPage("TutoStageObj", go.transform,
            "Shoot the stage item until it breaks for a bonus. Shoot the stage bomb to blow up the enemies around it. (PushOk)"));
        Build.Set(tuto, "m_TutoRescue", MainPage("TutoRescue", go.transform,
            "A rescue pod is drifting nearby. Touch it and pick up its crew for score and cash. (PushOk)"));
        Build.Set(tuto, "m_TutoTreasure", MainPage("TutoTreasure", go.transform,
            "A treasure scanner is on. Follow the green signal and touch the treasure. (PushOk)"));
        return tuto;
    }

    // scaled 0 until OpenPanel (as in Unity, a panel at scale 0 is not seen)
    static UiResurrection MainResurrection(Transform _canvas)
    {
        GameObject go = Build.Obj("UiResurrection", _canvas);
        UiResurrection res = Build.Add<UiResurrection>(go);
        GameObject panel = Build.Obj("Panel", go.transform);
        panel.transform.localScale = Vector3.zero;
        Build.Image("Frame", panel.transform).sprite = Build.Sprite("UI/Panel");
        Build.Image("WatchAdButton", panel.transform).sprite = Build.Sprite("UI/Button");
        Build.Image("NoAdButton", panel.transform).sprite = Build.Sprite("UI/Button");
        Build.Set(res, "m_MainPanel", panel.transform);
        return res;
    }

    static UiPause MainPause(Transform _canvas)
    {
        GameObject go = Build.Obj("UiPause", _canvas);
        UiPause pause = Build.Add<UiPause>(go);
        GameObject panel = Build.Obj("Panel", go.transform);
        // Hidden by scale 0, as with UiResurrection, rather than by SetActive(false).
        panel.transform.localScale = Vector3.zero;
        Build.Image("Frame", panel.transform).sprite = Build.Sprite("UI/Panel");
        Build.Image("ResumeButton", panel.transform).sprite = Build.Sprite("UI/Button");
        Build.Image("ReplayButton", panel.transform).sprite = Build.Sprite("UI/Button");
        GameObject dockButton = Build.Obj("QuitButton", panel.transform);
        Build.Add<Image>(dockButton).sprite = Build.Sprite("UI/Button");
        // The quit button carries its own CanvasGroup, handed to UiPause as m_DockButtonCanvas.
        CanvasGroup dockGroup = Build.Add<CanvasGroup>(dockButton);
        Build.Set(pause, "m_MainPanel", panel.transform);
        Build.Set(pause, "m_DockButtonCanvas", dockGroup);
        return pause;
    }

    static UiResult MainResult(Transform _canvas, FollowPos _cameraFollow)
    {
        GameObject go = Build.Obj("UiResult", _canvas);
        UiResult result = Build.Add<UiResult>(go);
        Image filter = Build.Image("Filter", go.transform);
        // The filter starts fully transparent and disabled.
        filter.color = new Color(0f, 0f, 0f, 0f);
        filter.enabled = false;

        GameObject panel = Build.Obj("Panel", go.transform);
        Transform title = Build.Obj("Title", panel.transform, 0f, 250f).transform;
        Text titleText = Build.Text("TitleText", title, "");
        Transform score = Build.Obj("Score", panel.transform, 0f, 150f).transform;
        Text scoreText = Build.Text("ScoreResultText", score, "0");
        Text highScore = Build.Text("HighScore", score, "HIGH SCORE!");
        highScore.gameObject.SetActive(false);
        Transform cashT = Build.Obj("Cash", panel.transform, 0f, 50f).transform;
        Text moneyText = Build.Text("MoneyResultText", cashT, "0");

        GameObject adBonus = Build.Obj("AdBonusButton", panel.transform, 0f, -20f);
        Build.Add<Image>(adBonus).sprite = Build.Sprite("UI/Button");
        Text adBonusText = Build.Text("AdBonusText", adBonus.transform, "");
        adBonus.SetActive(false);

        GameObject letsUpgrade = Build.Obj("LetsUpgrade", panel.transform, 0f, -60f);
        Build.Add<Image>(letsUpgrade).sprite = Build.Sprite("UI/LetsUpgrade");
        Build.Text("Text", letsUpgrade.transform, "Let's upgrade your ship in the Dock!");
        letsUpgrade.SetActive(false);

        GameObject expBar = Build.Obj("ExpBar", panel.transform, 0f, -100f);
        CanvasGroup expGroup = Build.Add<CanvasGroup>(expBar);
        // The experience bar starts invisible (alpha 0) and empty (fill 0).
        expGroup.alpha = 0f;
        Image expImage = Build.Image("ExpBarImage", expBar.transform);
        expImage.sprite = Build.Sprite("UI/Bar");
        expImage.fillAmount = 0f;

        GameObject buttons = Build.Obj("Buttons", panel.transform, 0f, -200f);
        CanvasGroup buttonGroup = Build.Add<CanvasGroup>(buttons);
        foreach (string b in new[] { "RetryButton", "QuitButton", "RankingButton", "ShareButton" })
        {
            Build.Image(b, buttons.transform).sprite = Build.Sprite("UI/Button");
        }

        // the new-ship panel: the ship's 3x3 layout and its name
        GameObject unlock = Build.Obj("UnlockNewShip", panel.transform);
        Build.Image("Frame", unlock.transform).sprite = Build.Sprite("UI/Panel");
        Build.Text("Text", unlock.transform, "NEW SHIP!");
        Image[][] rows = new Image[3][];
        for (int r = 0; r < 3; r++)
        {
            // Rows sit at y = 40, 0, -40 and cells at x = -40, 0, 40, which makes a 3x3 grid
            // centred on the panel.
            Transform row = Build.Obj("Row" + r, unlock.transform, 0f, 40f - 40f * r).transform;
            rows[r] = new Image[3];
            for (int c = 0; c < 3; c++)
            {
                rows[r][c] = Build.Image("Cell" + c, row);
                rows[r][c].transform.localPosition = new Vector3(-40f + 40f * c, 0f, 0f);
            }
        }
        Text shipName = Build.Text("ShipNameText", unlock.transform, "");
        // Hidden twice over: scale 0 and inactive.
        unlock.transform.localScale = Vector3.zero;
        unlock.SetActive(false);
        // The whole result panel is deactivated only after all its children are built.
        panel.SetActive(false);

        Build.Set(result, "m_MainPanel", panel);
        Build.Set(result, "m_Filter", filter);
        Build.Set(result, "m_TitleTranf", title);
        Build.Set(result, "m_ScoreTranf", score);
        Build.Set(result, "m_CashTranf", cashT);
        Build.Set(result, "m_TitleText", titleText);
        Build.Set(result, "m_ScoreResultText", scoreText);
        Build.Set(result, "m_MoneyResultText", moneyText);
        Build.Set(result, "m_ButtonCanvasGroup", buttonGroup);
        Build.Set(result, "m_HighScoreTextTransf", highScore.transform);
        Build.Set(result, "m_AdBonusButtonObj", adBonus);
        Build.Set(result, "m_AdBonusText", adBonusText);
        Build.Set(result, "m_LetsUpgradeImageObj", letsUpgrade);
        Build.Set(result, "m_CameraFollow", _cameraFollow);
        Build.Set(result, "m_UnlockNewShipPanel", unlock.transform);
        Build.Set(result, "m_ExpBarImage", expImage);
        Build.Set(result, "m_ExpBarCanvasG", expGroup);
        Build.Set(result, "m_ShipsBody", Build.Sprite("ShipBody"));
        // Row r goes to m_NewShipImageArray0r, so row 0 is the top row (y = 40).
        Build.Set(result, "m_NewShipImageArray00", rows[0]);
        Build.Set(result, "m_NewShipImageArray01", rows[1]);
        Build.Set(result, "m_NewShipImageArray02", rows[2]);
        Build.Set(result, "m_NewShipsNameText", shipName);
        return result;
    }

    static UiMainDebug MainDebugPanel(Transform _canvas, GameObject _playerWeak)
    {
        GameObject go = Build.Obj("UiMainDebug", _canvas);
        UiMainDebug debug = Build.Add<UiMainDebug>(go);
        GameObject button = Build.Obj("DebugButton", go.transform);
        Build.Add<Image>(button).sprite = Build.Sprite("UI/Button");
        CanvasGroup buttonGroup = Build.Add<CanvasGroup>(button);
        GameObject panel = Build.Obj("Panel", go.transform);
        Build.Image("Frame", panel.transform).sprite = Build.Sprite("UI/Panel");
        Build.Text("Text", panel.transform,
            "DEBUG: SendDebugAddRemain, SendDebugManyWeapon, SendDebugScorex100, SendDebugMoneyx100, PushMuteki, PushNoWeaponDamage, PushNoDeathEnemy, SwitchDebugPanel");
        // Only the debug button shows at first. The panel starts inactive.
        panel.SetActive(false);
        Build.Set(debug, "m_MainPanel", panel);
        Build.Set(debug, "m_DebugButtonCanves", buttonGroup);
        Build.Set(debug, "m_PlayerWeak", _playerWeak);
        return debug;
    }
}
