/*
 * Builds the hangar scene in code: the floor with its bounds, the player ship, the ring of
 * touchable objects, the on-screen texts and two touch sticks, then the upgrade screen and the
 * remaining panels. Every piece is made with the Build helpers, and component fields are filled by
 * field name through Build.Set. BuildDock first creates the objects that others reference (garage,
 * gift, texts, sticks) and hands them to DockFlow, then calls BuildDockUpgrade and
 * BuildDockPanels, which use none of its locals. Hidden screens start either scaled to zero or
 * deactivated, which is also how Commands.Texts leaves them out of its reports.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

// Scene_Dock: the hangar. The ship starts at (0, 0) and flies at 5 units a second inside (-9, -9)…(9, 9).
// Everything it can touch stands on a ring about 7 units out, each on its own line from the centre, so
// `stick left <x> <y>` with the object's position flies straight to it without touching another
// (ship collider 0.5, objects 0.4; neighbours on the ring at least 1.4 apart, most 2 or more):
//
//   (-2, 7) warp SpaceTrucker   (0, 7) warp StarFighter   (2, 7) warp GaracticAce (locked under 15 planets)
//   (-4, 6) gift                                          (4, 6) Voyage door (locked under 10 planets)
//   (-5, 5) garage                                        (5, 5) -- free --
//   (-6, 4) random support                                (6, 4) weapon Armor
//   (-7, 2) upgrade Ship                                  (7, 2) weapon BouncyShot
//   (-7, 0) upgrade Bomb                                  (7, 0) weapon Missile
//   (-7,-2) upgrade Drone                                 (7,-2) weapon Bomb
//   (-6,-4) weapon SingleShot                             (6,-4) weapon Spike
//   (-5,-5) weapon Engine                                 (5,-5) weapon Way3
//   (-4,-6) weapon Laser                                  (4,-6) weapon ShotGun
//   (-2,-7) weapon DubbleShot   (0,-7) -- free --         (2,-7) weapon Penetrate
//
// Buttons are pushed by component (DockFlow, UiUpgrade, UiRandomSupport, UiTutoDock, SettingUI, UiDockDebug)
// or, for the many upgrade buttons, by object name: UpgradeButton_<Ship|Bomb|Drone|weapon>_<row>.
public static partial class Scenes
{
    /// <summary>
    /// Used by DockObj and by the hand-built garage and gift, so every touchable object shares one
    /// collider size.
    /// </summary>
    const float DOCK_OBJ_RADIUS = 0.4f;

    static void BuildDock()
    {
        // ---------- the dock floor, the ship and its bounds ----------
        GameObject dockBase = Build.Obj("DockBase");
        SpriteRenderer dockBaseSprite = Build.Add<SpriteRenderer>(dockBase);
        dockBaseSprite.sprite = Build.Sprite("Dock/DockBase");

        // The ship controller is given Transforms rather than numbers, so its limits are wherever
        // these two children of the floor stand.
        Transform minPos = Build.Obj("MinPos", dockBase.transform, -9f, -9f).transform;
        Transform maxPos = Build.Obj("MaxPos", dockBase.transform, 9f, 9f).transform;

        // The root carries the collider and controller and is the move transform. The Body child
        // holds the sprite and the weapon mount and is the rotate transform.
        GameObject ship = Build.Obj("PlayerShip");
        GameObject body = Build.Obj("Body", ship.transform);
        Build.Add<SpriteRenderer>(body).sprite = Build.Sprite("Dock/ShipBody");
        // The same WeaponParent is handed to the garage further down.
        Transform weaponParent = Build.Obj("WeaponParent", body.transform).transform;
        Build.Coll(ship, 0.5f);
        PlayerControlerDock shipControl = Build.Add<PlayerControlerDock>(ship);
        Build.Set(shipControl, "m_PlayerMoveTransf", ship.transform);
        Build.Set(shipControl, "m_PlayerRotateTransf", body.transform);
        Build.Set(shipControl, "m_MinPos", minPos);
        Build.Set(shipControl, "m_MaxPos", maxPos);

        // ---------- the objects on the ring ----------
        GameObject DockObj(string _name, float _x, float _y, string _sprite)
        {
            // Each ring object is a root object at its position, with a sprite loaded from "Dock/"
            // plus the given name and a collider of DOCK_OBJ_RADIUS.
            GameObject go = Build.Obj(_name, null, _x, _y);
            Build.Add<SpriteRenderer>(go).sprite = Build.Sprite("Dock/" + _sprite);
            Build.Coll(go, DOCK_OBJ_RADIUS);
            return go;
        }

        void Sensor(string _name, float _x, float _y, UPGRADE _upgrade, WEAPON_TYPE _weapon)
        {
            // The sprite name reuses the object's name, so Sensor_Ship loads "Dock/Sensor_Ship".
            // The upgrade and weapon type tell the sensor what it stands for; the three non-weapon
            // sensors pass WEAPON_TYPE.None.
            DockObjSensor sensor = Build.Add<DockObjSensor>(DockObj(_name, _x, _y, _name));
            Build.Set(sensor, "m_Upgrade", _upgrade);
            Build.Set(sensor, "m_WeaponType", _weapon);
        }

        Sensor("Sensor_Ship", -7f, 2f, UPGRADE.Ship, WEAPON_TYPE.None);
        Sensor("Sensor_Bomb", -7f, 0f, UPGRADE.Bomb, WEAPON_TYPE.None);
        Sensor("Sensor_Drone", -7f, -2f, UPGRADE.Drone, WEAPON_TYPE.None);
        // Indexed by WEAPON_TYPE value, so the entries must follow the enum's order. Slot 0 stands
        // for None and is skipped by the loop below.
        Vector2[] weaponPos =
        {
            Vector2.zero,
            new Vector2(-6f, -4f),  // SingleShot
            new Vector2(-5f, -5f),  // Engine
            new Vector2(-4f, -6f),  // Laser
            new Vector2(-2f, -7f),  // DubbleShot
            new Vector2(2f, -7f),   // Penetrate
            new Vector2(4f, -6f),   // ShotGun
            new Vector2(5f, -5f),   // Way3
            new Vector2(6f, -4f),   // Spike
            new Vector2(7f, -2f),   // Bomb
            new Vector2(7f, 0f),    // Missile
            new Vector2(7f, 2f),    // BouncyShot
            new Vector2(6f, 4f),    // Armor
        };
        // The array's length, not the enum's, decides how many weapon sensors are built: i = 3
        // casts to the weapon at value 3 and places Sensor_Weapon_Laser at (-4, -6).
        for (int i = 1; i < weaponPos.Length; i++)
        {
            WEAPON_TYPE type = (WEAPON_TYPE)i;
            Sensor("Sensor_Weapon_" + type, weaponPos[i].x, weaponPos[i].y, UPGRADE.Weapon, type);
        }

        // Only a sprite and collider via DockObj; no fields of RandomSupportObj are set here.
        Build.Add<RandomSupportObj>(DockObj("RandomSupport", -6f, 4f, "RandomSupport"));

        // Built by hand instead of with DockObj: no sprite of its own, a Ships child for the
        // garage's ship bodies, and a value TextMesh 1 unit below.
        GameObject garageObj = Build.Obj("Garage", null, -5f, 5f);
        Collider2D garageColl = Build.Coll(garageObj, DOCK_OBJ_RADIUS);
        Transform shipsParent = Build.Obj("Ships", garageObj.transform).transform;
        TextMesh garageValue = Build.Mesh("Value", garageObj.transform);
        garageValue.transform.localPosition = new Vector3(0f, -1f, 0f);
        DockGarage garage = Build.Add<DockGarage>(garageObj);
        Build.Set(garage, "m_ShipsParent", shipsParent);
        Build.Set(garage, "m_Coll", garageColl);
        Build.Set(garage, "m_ValueText", garageValue);
        // m_ShipsBody is a public field set directly, and gets the same sprite as the player's
        // Body.
        garage.m_ShipsBody = Build.Sprite("Dock/ShipBody");
        Build.Set(garage, "m_PlayerWeaponParent", weaponParent);

        // Also hand-built: the sprite sits on the GiftBox child, which the gift receives with its
        // collider. Its screen parts are wired later in the canvas section.
        GameObject giftObj = Build.Obj("Gift", null, -4f, 6f);
        Collider2D giftColl = Build.Coll(giftObj, DOCK_OBJ_RADIUS);
        GameObject giftBox = Build.Obj("GiftBox", giftObj.transform);
        Build.Add<SpriteRenderer>(giftBox).sprite = Build.Sprite("Dock/Gift");
        GiftObj gift = Build.Add<GiftObj>(giftObj);
        Build.Set(gift, "m_GiftObj", giftBox);
        Build.Set(gift, "m_Coll", giftColl);

        // Warps stand at y = 7 with x = -2 + 2i: i = 0 gives -2, i = 1 gives 0, i = 2 gives 2.
        DIFFICULTY[] difficulties = { DIFFICULTY.SpaceTrucker, DIFFICULTY.StarFighter, DIFFICULTY.GaracticAce };
        for (int i = 0; i < difficulties.Length; i++)
        {
            GameObject warp = DockObj("WarpHole_" + difficulties[i], -2f + 2f * i, 7f, "WarpHole");
            Build.Set(Build.Add<DockObjWarpHole>(warp), "m_Difficulty", difficulties[i]);
            // Only the GaracticAce warp gets an UnlockWarp, handed a lock text 1 unit above plus
            // the warp's own sprite renderer and collider from DockObj.
            if (difficulties[i] == DIFFICULTY.GaracticAce)
            {
                TextMesh lockText = Build.Mesh("LockText", warp.transform);
                lockText.transform.localPosition = new Vector3(0f, 1f, 0f);
                UnlockWarp unlock = Build.Add<UnlockWarp>(warp);
                Build.Set(unlock, "m_LockText", lockText);
                Build.Set(unlock, "m_WarpHoleSpriteR", warp.GetComponent<SpriteRenderer>());
                Build.Set(unlock, "m_TriggerColl", warp.GetComponent<Collider2D>());
            }
        }

        GameObject voyageObj = DockObj("VoyageDoor", 4f, 6f, "VoyageDoor");
        TextMesh voyageLock = Build.Mesh("LockText", voyageObj.transform);
        // Only the unlock text gets a starting string, "Voyage". The chained assignment puts both
        // texts at the same spot 1 unit above the door.
        TextMesh voyageUnlock = Build.Mesh("UnlockText", voyageObj.transform, "Voyage");
        voyageLock.transform.localPosition = voyageUnlock.transform.localPosition = new Vector3(0f, 1f, 0f);
        DockObjVoyage voyage = Build.Add<DockObjVoyage>(voyageObj);
        Build.Set(voyage, "m_LockTextObj", voyageLock);
        Build.Set(voyage, "m_UnlockTextObj", voyageUnlock);
        Build.Set(voyage, "m_TriggerColl", voyageObj.GetComponent<Collider2D>());

        // ---------- the dock's screen: cash, high score, ship name, gift cash, sticks ----------
        Transform canvas = Build.Obj("DockCanvas").transform;
        // Cash and high-score texts are made here but handed to DockFlow at the end of BuildDock,
        // once every other reference exists. The ship-name text goes to the garage right away.
        Text cashText = Build.Text("CashText", canvas);
        Text highscoreText = Build.Text("HighscoreText", canvas);
        Build.Set(garage, "m_ShipNameText", Build.Text("ShipNameText", canvas));

        // GiftUi lives under the canvas; the gift receives it and the cash text placed under it.
        GameObject giftUi = Build.Obj("GiftUi", canvas);
        Build.Set(gift, "m_GiftUi", giftUi);
        Build.Set(gift, "m_CahText", Build.Text("GiftCashText", giftUi.transform));

        // Both sticks are Image objects with a TouchController, 400 units left or right and 200
        // below the canvas origin. Commands looks them up by the names LeftStick and RightStick.
        TouchController leftStick = Build.Add<TouchController>(Build.Image("LeftStick", canvas).gameObject);
        leftStick.transform.localPosition = new Vector3(-400f, -200f, 0f);
        TouchController rightStick = Build.Add<TouchController>(Build.Image("RightStick", canvas).gameObject);
        rightStick.transform.localPosition = new Vector3(400f, -200f, 0f);
        // Only the right stick gets m_IsRotate, matching the tutorial text: left moves, right
        // turns.
        Build.Set(rightStick, "m_IsRotate", true);
        // The receiver gets the sticks in left, right order.
        MultiTouchReciever touch = Build.Add<MultiTouchReciever>(Build.Obj("MultiTouch", canvas));
        Build.Set(touch, "m_TouchControllers", new[] { leftStick, rightStick });

        // DockFlow is created after all the references it takes: texts, sticks, receiver and floor
        // sprite. Its two materials are loaded from Resources.
        DockFlow flow = Build.Add<DockFlow>(Build.Obj("DockFlow"));
        Build.Set(flow, "m_CashText", cashText);
        Build.Set(flow, "m_HighscoreText", highscoreText);
        Build.Set(flow, "m_WeaponMaterial", Resources.Load<Material>("Materials/Weapon"));
        Build.Set(flow, "m_BulletMaterial", Resources.Load<Material>("Materials/Bullet"));
        Build.Set(flow, "m_DockBaseSpriteR", dockBaseSprite);
        Build.Set(flow, "m_Touch", touch);
        Build.Set(flow, "m_LeftTouch", leftStick);
        Build.Set(flow, "m_RightTouch", rightStick);

        // Neither call uses a local from above; each builds its own roots.
        BuildDockUpgrade();
        BuildDockPanels();
    }

    // The upgrade screen: a setter per upgrade (3 rows: a cost, 5 level marks, a button), and the unlock panel.
    static void BuildDockUpgrade()
    {
        // The screen starts hidden: the cancel image is disabled and the panel is scaled to zero,
        // which keeps its texts out of Commands' reports until the game opens it.
        GameObject root = Build.Obj("UpgradeCanvas");
        UiUpgrade ui = Build.Add<UiUpgrade>(root);
        Image cancel = Build.Image("UpgradeCancel", root.transform);
        cancel.enabled = false;
        Transform panel = Build.Obj("UpgradePanel", root.transform).transform;
        panel.localScale = Vector3.zero;
        Build.Set(ui, "m_AllMainPanel", panel);
        Build.Set(ui, "m_CancelImage", cancel);

        // _rows: the name of each row; _keys(i): the five keys of row i
        UpgradeWeaponUiData Setter(string _name, UPGRADE _type, WEAPON_TYPE _weapon, string[] _rows,
            Func<int, (int, UPGRADE_SHIP, UPGRADE_BOMB)> _keys)
        {
            // Each setter is a child of the panel with three rows. A row gets a Cost text, a Level
            // object holding marks Lv1 to Lv5, and a button named after the setter and row, e.g.
            // UpgradeButton_Bomb_Range.
            GameObject go = Build.Obj("Setter_" + _name, panel);
            UpgradeWeaponSetter setter = Build.Add<UpgradeWeaponSetter>(go);
            Text[] costs = new Text[3];
            GameObject[] levels = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                Transform row = Build.Obj(_rows[i], go.transform).transform;
                costs[i] = Build.Text("Cost", row);
                levels[i] = Build.Obj("Level", row);
                for (int lv = 1; lv <= 5; lv++)
                {
                    Build.Image("Lv" + lv, levels[i].transform);
                }
                (int element, UPGRADE_SHIP ship, UPGRADE_BOMB bomb) = _keys(i);
                UpgradeButton button = Build.Add<UpgradeButton>(Build.Obj("UpgradeButton_" + _name + "_" + _rows[i], row));
                Build.Set(button, "m_UpgradeType", _type);
                Build.Set(button, "m_WeaponType", _weapon);
                Build.Set(button, "m_UpgradeElementNo", element);
                Build.Set(button, "m_UpgradeShipType", ship);
                Build.Set(button, "m_UpgradeBombType", bomb);
            }
            Build.Set(setter, "m_WeaponType", _weapon);
            Build.Set(setter, "m_UpgradeType", _type);
            // The cost and level arrays are in row order, the same order as the buttons.
            Build.Set(setter, "m_CostText", costs);
            Build.Set(setter, "m_LvObjs", levels);
            return new UpgradeWeaponUiData { m_type = _weapon, m_UpgradeWeaponSetter = setter };
        }

        // Ship and bomb rows pick their enum by row index from these arrays; drones pass the index
        // itself as the element number, so Drone_Power gets element 1.
        UPGRADE_SHIP[] shipRows = { UPGRADE_SHIP.Remain, UPGRADE_SHIP.WeaponScaner, UPGRADE_SHIP.Size };
        Build.Set(ui, "m_UpgradeShipSetter", Setter("Ship", UPGRADE.Ship, WEAPON_TYPE.None,
            new[] { "Remain", "WeaponScaner", "Size" }, _i => (0, shipRows[_i], UPGRADE_BOMB.None)));
        UPGRADE_BOMB[] bombRows = { UPGRADE_BOMB.Num, UPGRADE_BOMB.Range, UPGRADE_BOMB.Time };
        Build.Set(ui, "m_UpgradeBombSetter", Setter("Bomb", UPGRADE.Bomb, WEAPON_TYPE.None,
            new[] { "Num", "Range", "Time" }, _i => (0, UPGRADE_SHIP.None, bombRows[_i])));
        Build.Set(ui, "m_UpgradeDroneSetter", Setter("Drone", UPGRADE.Drone, WEAPON_TYPE.None,
            new[] { "Type", "Power", "Buttons" }, _i => (_i, UPGRADE_SHIP.None, UPGRADE_BOMB.None)));

        // one per WEAPON_TYPE, indexed by it (None has no setter); rows: 0 appearance rate (unlock at Lv1),
        // 1 power (the engine's speed), 2 the weapon's second value (hidden where the master has no row)
        string[] names = Enum.GetNames(typeof(WEAPON_TYPE));
        // Sized by the enum's name count, so any WEAPON_TYPE value can index it.
        UpgradeWeaponUiData[] weaponSetters = new UpgradeWeaponUiData[names.Length];
        weaponSetters[0] = new UpgradeWeaponUiData { m_type = WEAPON_TYPE.None };
        for (int i = 1; i < names.Length; i++)
        {
            WEAPON_TYPE type = (WEAPON_TYPE)i;
            // Second-row name by type: Laser gives Reach, ShotGun and Spike give Size, Armor gives
            // Hp, and all others FireRate. Engine's power row is named Speed, so its buttons end
            // in _Rate, _Speed and _FireRate.
            string second = type == WEAPON_TYPE.Laser ? "Reach"
                : type == WEAPON_TYPE.ShotGun || type == WEAPON_TYPE.Spike ? "Size"
                : type == WEAPON_TYPE.Armor ? "Hp" : "FireRate";
            string power = type == WEAPON_TYPE.Engine ? "Speed" : "Power";
            weaponSetters[i] = Setter(names[i], UPGRADE.Weapon, type, new[] { "Rate", power, second },
                _i => (_i, UPGRADE_SHIP.None, UPGRADE_BOMB.None));
        }
        Build.Set(ui, "m_UpgradeWeaponUiSetter", weaponSetters);

        // the unlock panel and its texts per WEAPON_TYPE: [0] Japanese, [1] English
        Transform unlockPanel = Build.Obj("UnlockPanel", root.transform).transform;
        // Starts at zero scale like the upgrade panel.
        unlockPanel.localScale = Vector3.zero;
        Build.Set(ui, "m_UnlockPanelTranf", unlockPanel);
        Build.Set(ui, "m_WeaponIcon", Build.Image("WeaponIcon", unlockPanel));
        Build.Set(ui, "m_UnlockText", Build.Text("UnlockText", unlockPanel));
        Build.Set(ui, "m_DetailText", Build.Text("DetailText", unlockPanel));
        Build.Set(ui, "m_UnlockCostText", Build.Text("UnlockCostText", unlockPanel));

        // Row i belongs to WEAPON_TYPE value i, so rows must follow the enum order, and the loop
        // below expects at least one row per enum name. Row 0, for None, is blank.
        string[,] unlock =
        {
            // name, Japanese detail, English detail
            { "", "", "" },
            { "Main Cannon", "船首の主砲。", "The main cannon at the bow." },
            { "Snake", "船尾のエンジン。船が速く動く。", "An engine at the stern: the ship moves faster." },
            { "The.Line", "まっすぐ伸びるレーザー。", "A laser beam that reaches straight ahead." },
            { "Falco", "2発ずつ撃つ砲台。", "A cannon that fires two shots at a time." },
            { "Ripping Nuck", "敵を貫く弾を撃つ。", "Fires bullets that go through enemies." },
            { "Mr.Gang", "近くの敵をまとめて吹き飛ばす散弾。", "A blast that hits every enemy close by." },
            { "Crying Kid", "3方向に弾を撃つ。", "Fires bullets in three directions." },
            { "Hard Puncher", "体当たりで敵を砕くスパイク。", "A spike that crushes the enemies it rams." },
            { "Demolit", "爆発する弾を撃つ。", "Fires shells that blow up." },
            { "Ranvo", "敵を追いかけるミサイル。", "Missiles that chase the enemies." },
            { "PingPong", "跳ね返る弾を撃つ。", "Fires bullets that bounce." },
            { "Knight's Shield", "敵の攻撃を受け止める盾。", "A shield that takes the enemies' hits." },
        };
        UnlockTexts[] texts = new UnlockTexts[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            // An empty name gives empty unlock lines in both languages, so None shows no unlock
            // text. Row 2 gives "Unlock \"Snake\"" in English. The icon is loaded by the enum name
            // under "Weapon/".
            string name = unlock[i, 0];
            texts[i] = new UnlockTexts
            {
                _type = (WEAPON_TYPE)i,
                m_Icon = Build.Sprite("Weapon/" + names[i]),
                m_Unlock = new[] { name.Length > 0 ? "「" + name + "」をアンロック" : "", name.Length > 0 ? "Unlock \"" + name + "\"" : "" },
                m_Detail = new[] { unlock[i, 1], unlock[i, 2] },
            };
        }
        Build.Set(ui, "m_UnlockTextsCache", texts);
    }

    // The other panels: random support, dock tutorial, settings, dock debug, the player log.
    static void BuildDockPanels()
    {
        // random support: the module on board, a "watch a video" button, the draw's result
        GameObject supportRoot = Build.Obj("RandomSupportCanvas");
        // Same hidden start as the upgrade screen: cancel image disabled, panel at zero scale.
        UiRandomSupport support = Build.Add<UiRandomSupport>(supportRoot);
        Image supportCancel = Build.Image("SupportCancel", supportRoot.transform);
        supportCancel.enabled = false;
        Transform supportPanel = Build.Obj("SupportPanel", supportRoot.transform).transform;
        supportPanel.localScale = Vector3.zero;
        GameObject watch = Build.Obj("WatchButton", supportPanel);
        Build.Text("Label", watch.transform, "Watch a video: get a random module");
        Text detail = Build.Text("DetailText", supportPanel, "A random support module is fitted for the next sortie.");
        Text result = Build.Text("ResultText", supportPanel);
        // The result text starts inactive. It is handed over as a Text, while the detail is handed
        // over as its GameObject.
        result.gameObject.SetActive(false);
        Build.Set(support, "m_MainPanel", supportPanel);
        Build.Set(support, "m_CancelImage", supportCancel);
        Build.Set(support, "m_SupportText", Build.Text("SupportText", supportPanel));
        Build.Set(support, "m_WatchButtonObj", watch);
        Build.Set(support, "m_DetailTextObj", detail.gameObject);
        Build.Set(support, "m_ResultText", result);

        // the dock tutorial, and the hint shown once it is closed
        GameObject tutoRoot = Build.Obj("TutoDockCanvas");
        UiTutoDock tuto = Build.Add<UiTutoDock>(tutoRoot);
        GameObject tutoPanel = Build.Obj("TutoDock", tutoRoot.transform);
        Build.Text("Text", tutoPanel.transform,
            "Left stick: move. Right stick: turn.\nFly into an icon to upgrade, into a warp hole to sortie.");
        // Both the tutorial panel and the hint start inactive, so neither text is reported until
        // the game turns it on.
        tutoPanel.SetActive(false);
        GameObject recommend = Build.Obj("FirstRecommend", tutoRoot.transform);
        Build.Text("Text", recommend.transform, "Recommended: fly into a warp hole");
        recommend.SetActive(false);
        Build.Set(tuto, "m_TutoDockObj", tutoPanel);
        Build.Set(tuto, "m_FirstRecommendObj", recommend);

        // settings: the volume sliders (wired to SettingUI as the inspector would), four buttons, credits
        GameObject settingRoot = Build.Obj("SettingCanvas");
        SettingUI setting = Build.Add<SettingUI>(settingRoot);
        Image settingCancel = Build.Image("SettingCancel", settingRoot.transform);
        settingCancel.enabled = false;
        GameObject settingPanel = Build.Obj("SettingPanel", settingRoot.transform);
        settingPanel.transform.localScale = Vector3.zero;
        Slider bgm = Build.Add<Slider>(Build.Obj("BgmSlider", settingPanel.transform));
        // Each listener drops the slider's new value and only tells SettingUI that the user
        // changed it.
        bgm.onValueChanged.AddListener(_v => setting.ChangedBgmVolByUser());
        Slider se = Build.Add<Slider>(Build.Obj("SeSlider", settingPanel.transform));
        se.onValueChanged.AddListener(_v => setting.ChangedSeVolByUser());
        GameObject credit = Build.Obj("CreditPanel", settingRoot.transform);
        Build.Text("Text", credit.transform, "Credits: Example.Studio");
        credit.SetActive(false);
        Build.Set(setting, "m_MainPanel", settingPanel.transform);
        Build.Set(setting, "m_CancelFilter", settingCancel);
        // m_MainPanelCanvas is a public field set directly; the credit panel's CanvasGroup goes
        // through Build.Set.
        setting.m_MainPanelCanvas = Build.Add<CanvasGroup>(settingPanel);
        Build.Set(setting, "m_CreditPanel", credit.transform);
        Build.Set(setting, "m_CreditCanvas", Build.Add<CanvasGroup>(credit));
        Build.Set(setting, "m_BgmSlider", bgm);
        Build.Set(setting, "m_SeSlider", se);
        // Each of the four buttons is an object with a "Text" child, and only that text is given
        // to SettingUI.
        Build.Set(setting, "m_FpsButtonText", Build.Text("Text", Build.Obj("FpsButton", settingPanel.transform).transform));
        Build.Set(setting, "m_QualityButtonText", Build.Text("Text", Build.Obj("QualityButton", settingPanel.transform).transform));
        Build.Set(setting, "m_LanguageButtonText", Build.Text("Text", Build.Obj("LanguageButton", settingPanel.transform).transform));
        Build.Set(setting, "m_EffectButtonText", Build.Text("Text", Build.Obj("EffectButton", settingPanel.transform).transform));

        // dock debug: its button and panel
        GameObject debugRoot = Build.Obj("DockDebugCanvas");
        UiDockDebug debug = Build.Add<UiDockDebug>(debugRoot);
        GameObject debugButton = Build.Obj("DebugButton", debugRoot.transform);
        GameObject debugPanel = Build.Obj("DebugPanel", debugRoot.transform);
        Build.Text("Text", debugPanel.transform, "Debug: add money / delete all data");
        // The panel starts inactive; the button gets a CanvasGroup, which is what UiDockDebug
        // receives for it.
        debugPanel.SetActive(false);
        Build.Set(debug, "m_MainPanel", debugPanel);
        Build.Set(debug, "m_DebugButtonCanves", Build.Add<CanvasGroup>(debugButton));

        // the player log line (garage, gift)
        GameObject logRoot = Build.Obj("PlayerLogCanvas");
        UiMainPlayerLog log = Build.Add<UiMainPlayerLog>(logRoot);
        Text logText = Build.Text("LogText", logRoot.transform);
        // The log text starts inactive. The component gets both the Text and its rectTransform.
        logText.gameObject.SetActive(false);
        Build.Set(log, "m_LogText", logText);
        Build.Set(log, "m_TextRectTransf", logText.rectTransform);
    }
}
