using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// Scene_Main's prefab templates (what the project's prefab files hold) and its stage table, as scene data.
// Each template root lies under Build.Prefabs (inactive: templates never wake); the managers clone them.
public static partial class Scenes
{
    /// <summary>
    /// Holds every template and table that BuildMain hands to the managers. Each field's comment
    /// names the field it fills.
    /// </summary>
    class MainPrefabs
    {
        public GameObject[] Weapons;            // StageMgr.m_WeaponPrefab, index = (int)WEAPON_TYPE (entry 0 None is null; SingleShot = the main cannon)
        public BulletData[] Bullets;            // MainManager.m_BulletDataArray, index = (int)PLAYER_BULLET, each with m_BulletType, m_Prefab, m_PoolNum (30)
        public DronePrefabData[] Drones;        // MainManager.m_DroneDataArray, index = (int)DRONE_TYPE
        public EnemyData[] Enemies;             // EnemyMgr.m_EnemyData, index = (int)EnemyNo, each with m_EnemyPrefab, m_CanPoolNum, m_PoolObjs (empty)
        public EnemyNo[] RandomEnemies;         // EnemyMgr.m_RandomEnemyArray
        public EnemyNo[] VoyageEnemies;         // EnemyMgr.m_VoyageEnemyArray
        public GameObject Money;                // MainManager.m_MoneyPrefab
        public GameObject WeaponSetter;         // MainManager.m_WeaponSetterPrefab
        public GameObject DroneButton;          // MainManager.m_DroneButtonPrefab (a UI button: DroneButton + Image + CanvasGroup + icon Image)
        public GameObject StageItem, RescuePod, Treasure, Pirate, Supernova; // StageMgr.m_StageItemPrefab, m_RescuePosPrefab, m_TreasurePrefab, m_PiratePrefab, m_SupernovaPrefab
        public GameObject WeaponSensor;         // MainBinder.m_WeaponSensorPrefab (WeaponSensorEffect)
        public GameObject[] StageObjs;          // StageMgr.m_StageObjArray (boss-planet background objects, StageObj)
        public GameObject[] Effects;            // EffectMgr.m_EffectPrefabs, index = (int)MAIN_EFFECT (plain objects with a ParticleSystem)
        public GameObject[] EnemyDeathEffects;  // EffectMgr.m_EnemyDeathPrefabs, index = (int)EnemyNo
        public StageData[] Stages;              // StageMgr.m_StageDataArray: designed planets (index = planet number, see StageMgr.SetStage; Planet 3 the boss planet, then endless)
        public EnemyGroupData[] EndlessGroups;  // StageMgr.m_EndlessEnemyGroupArray
        public StageData[] VoyageStages;        // StageMgr.m_VoyageStageData
        public EnemyGroupData[] VoyageSpGroups; // StageMgr.m_VoyageSpGroupArray
    }

    /// <summary>
    /// The loops below pair Enum.GetNames(...)[i] with (T)i. This holds only while each enum's
    /// values run 0, 1, 2... in declaration order.
    /// </summary>
    static MainPrefabs BuildMainPrefabs()
    {
        MainPrefabs p = new MainPrefabs();

        // ---- small helpers: a template root, a sprite, a named child ----
        GameObject Root(string _name)
        {
            // Every template root goes under Build.Prefabs.
            return Build.Obj(_name, Build.Prefabs);
        }
        SpriteRenderer Art(GameObject _go, string _sprite)
        {
            SpriteRenderer sr = Build.Add<SpriteRenderer>(_go);
            sr.sprite = Build.Sprite(_sprite);
            return sr;
        }
        PlayerAttackColl Attack(GameObject _go, WEAPON_TYPE _type)
        {
            // Build.Set returns the component it set. That is what lets the calls here chain.
            return Build.Set(Build.Add<PlayerAttackColl>(_go), "m_WeaponType", _type);
        }
        // a gun: fires _bullet along its up every _interval (ShotBullet, or WeaponWay3 for the three-way gun)
        void Gun(GameObject _go, WEAPON_TYPE _type, PLAYER_BULLET _bullet, float _interval)
        {
            if (_type == WEAPON_TYPE.Way3)
            {
                // The three-way gun gets only an interval and a bullet type. It has no
                // m_WeaponType.
                Build.Set(Build.Set(Build.Add<WeaponWay3>(_go), "m_Interval", _interval), "m_BulletType", _bullet);
                return;
            }
            ShotBullet gun = Build.Add<ShotBullet>(_go);
            Build.Set(gun, "m_WeaponType", _type);
            Build.Set(gun, "m_Interval", _interval);
            Build.Set(gun, "m_BulletType", _bullet);
        }
        // the shotgun's blast in front: particles, a short-lived hitting collider (WeaponShotGun switches it on)
        void ShotGun(GameObject _go, float _interval)
        {
            // The blast sits 2 units ahead of the gun along its local y, with a 2-radius collider.
            GameObject blast = Build.Obj("Blast", _go.transform, 0f, 2f);
            ParticleSystem effect = Build.Add<ParticleSystem>(blast);
            Collider2D coll = Build.Coll(blast, 2f, false);
            Attack(blast, WEAPON_TYPE.ShotGun);
            WeaponShotGun shotGun = Build.Add<WeaponShotGun>(_go);
            Build.Set(shotGun, "m_Effect", effect);
            Build.Set(shotGun, "m_Coll", coll);
            Build.Set(shotGun, "m_Interval", _interval);
        }
        GameObject Plain(string _name)
        {
            GameObject go = Root(_name);
            Build.Add<ParticleSystem>(go);
            return go;
        }

        // ---- weapons: one per WEAPON_TYPE (0 None stays null) ----
        string[] weaponNames = Enum.GetNames(typeof(WEAPON_TYPE));
        p.Weapons = new GameObject[weaponNames.Length];
        // Starts at 1, so p.Weapons[0] (None) stays null.
        for (int i = 1; i < weaponNames.Length; i++)
        {
            WEAPON_TYPE type = (WEAPON_TYPE)i;
            GameObject go = Root("Weapon" + weaponNames[i]);
            WeaponData data = Build.Add<WeaponData>(go);
            data.m_WeaponType = type;
            data.m_Transf = go.transform;
            data.m_SpriteR = Art(go, "Weapon/" + weaponNames[i]);
            Build.Coll(go, 0.4f);
            // the money sensor: on once the weapon is fitted
            data.m_MoneySensor = Build.Coll(Build.Obj("MoneySensor", go.transform), 2f, false);
            // There is no default case. A WEAPON_TYPE not listed here gets only its sprite, body
            // collider and sensor.
            switch (type)
            {
                case WEAPON_TYPE.SingleShot: Gun(go, type, PLAYER_BULLET.SingleShot, 0.3f); break;
                case WEAPON_TYPE.DubbleShot:
                    // Two guns 0.4 apart (x = -0.2 and 0.2), each with its own ShotBullet and the
                    // same 0.4 s interval.
                    Gun(Build.Obj("GunL", go.transform, -0.2f, 0f), type, PLAYER_BULLET.DubbleShot, 0.4f);
                    Gun(Build.Obj("GunR", go.transform, 0.2f, 0f), type, PLAYER_BULLET.DubbleShot, 0.4f);
                    break;
                case WEAPON_TYPE.Penetrate: Gun(go, type, PLAYER_BULLET.Penetrate, 0.6f); break;
                case WEAPON_TYPE.Way3: Gun(go, type, PLAYER_BULLET.Way3, 0.6f); break;
                case WEAPON_TYPE.Bomb: Gun(go, type, PLAYER_BULLET.Bomb, 2f); break;
                case WEAPON_TYPE.Missile: Gun(go, type, PLAYER_BULLET.Missile, 1.5f); break;
                case WEAPON_TYPE.BouncyShot: Gun(go, type, PLAYER_BULLET.BouncyShot, 0.5f); break;
                case WEAPON_TYPE.ShotGun: ShotGun(go, 3f); break;
                case WEAPON_TYPE.Armor: Attack(go, type); break;   // hits what touches it
                case WEAPON_TYPE.Engine: break;                    // no gun: speeds the ship up
                case WEAPON_TYPE.Laser:
                {
                    // the beam grows along the weapon's up to m_Distance (scale y) and back; its circle spans it
                    GameObject beam = Build.Obj("Beam", go.transform);
                    // The beam starts with zero length (scale y 0).
                    beam.transform.localScale = new Vector3(0.2f, 0f, 1f);
                    Art(beam, "Weapon/LaserBeam");
                    Build.Coll(beam, 0.5f);
                    Attack(beam, type);
                    WeaponLaser laser = Build.Add<WeaponLaser>(go);
                    Build.Set(laser, "m_LaserTransf", beam.transform);
                    Build.Set(laser, "m_Distance", 12f);
                    break;
                }
                case WEAPON_TYPE.Spike:
                {
                    // the spike (moved under MainBinder.m_SpikeParentTranf on Start): a base that chases the
                    // weapon, and the spiked ball hinged ahead of it
                    GameObject spike = Build.Obj("Spike", go.transform);
                    Rigidbody2D baseRigid = Build.Add<Rigidbody2D>(spike);
                    SpikeBaseRigid follow = Build.Add<SpikeBaseRigid>(spike);
                    Build.Set(follow, "m_Rigid", baseRigid);
                    Build.Set(follow, "m_FollowTrans", go.transform);
                    GameObject ball = Build.Obj("Ball", spike.transform, 0f, 1.2f);
                    Rigidbody2D ballRigid = Build.Add<Rigidbody2D>(ball);
                    // The ball sits 1.2 up. An anchor of -1.2 in its own space puts the hinge at
                    // the spike base's origin.
                    Build.Add<HingeJoint2D>(ball).anchor = new Vector2(0f, -1.2f);
                    Art(ball, "Weapon/SpikeBall");
                    Build.Coll(ball, 0.6f);
                    Attack(ball, type);
                    WeaponSpike weaponSpike = Build.Add<WeaponSpike>(go);
                    Build.Set(weaponSpike, "m_SpikeChild", spike);
                    Build.Set(weaponSpike, "m_SpikeRigid", ballRigid);
                    break;
                }
            }
            p.Weapons[i] = go;
        }

        // ---- bullets: one per PLAYER_BULLET (0 None: no prefab, no pool) ----
        string[] bulletNames = Enum.GetNames(typeof(PLAYER_BULLET));
        p.Bullets = new BulletData[bulletNames.Length];
        // The None slot is filled so index = (int)PLAYER_BULLET holds, but it has no prefab and a
        // pool of 0.
        p.Bullets[0] = new BulletData { m_BulletType = PLAYER_BULLET.None };
        for (int i = 1; i < bulletNames.Length; i++)
        {
            WEAPON_TYPE type = (WEAPON_TYPE)Enum.Parse(typeof(WEAPON_TYPE), bulletNames[i]);
            GameObject go = Root("Bullet" + bulletNames[i]);
            Art(go, "Bullet/" + bulletNames[i]);
            // Bomb bullets hit over 0.8. All others hit over 0.25.
            Build.Coll(go, type == WEAPON_TYPE.Bomb ? 0.8f : 0.25f);
            // Every bullet, not only the missile, carries a BulletMissile.
            BulletMissile missile = Build.Set(Build.Add<BulletMissile>(go), "m_WeaponType", type);
            Attack(go, type);
            if (type == WEAPON_TYPE.Missile)
            {
                GameObject sensor = Build.Obj("MissileSensor", go.transform);
                // Only Missile bullets get this 5-radius sensor. It points back to the bullet's
                // own BulletMissile.
                Build.Coll(sensor, 5f);
                Build.Set(Build.Add<MissileSensor>(sensor), "m_Owner", missile);
            }
            p.Bullets[i] = new BulletData { m_BulletType = (PLAYER_BULLET)i, m_Prefab = go, m_PoolNum = 30 };
        }

        // ---- drones: one per DRONE_TYPE; their effects are in MainManager.FuncDrone, some shoot or hit ----
        string[] droneNames = Enum.GetNames(typeof(DRONE_TYPE));
        p.Drones = new DronePrefabData[droneNames.Length];
        // Starts at 0: unlike weapons and bullets, every DRONE_TYPE, index 0 included, gets a
        // prefab.
        for (int i = 0; i < droneNames.Length; i++)
        {
            DRONE_TYPE type = (DRONE_TYPE)i;
            GameObject go = Root("Drone" + droneNames[i]);
            Build.Add<DroneData>(go).m_DroneType = type;
            Art(go, "Drone/" + droneNames[i]);
            switch (type)
            {
                case DRONE_TYPE.DroneGun: Gun(go, WEAPON_TYPE.SingleShot, PLAYER_BULLET.SingleShot, 0.2f); break;
                case DRONE_TYPE.DroneTrigger: Gun(go, WEAPON_TYPE.Way3, PLAYER_BULLET.Way3, 0.5f); break;
                case DRONE_TYPE.DroneBit:
                    Gun(Build.Obj("BitL", go.transform, -1f, 0f), WEAPON_TYPE.SingleShot, PLAYER_BULLET.SingleShot, 0.4f);
                    Gun(Build.Obj("BitR", go.transform, 1f, 0f), WEAPON_TYPE.SingleShot, PLAYER_BULLET.SingleShot, 0.4f);
                    break;
                case DRONE_TYPE.DroneBack:
                {
                    GameObject back = Build.Obj("BackGun", go.transform);
                    // Turned 180 degrees, so this gun fires backward from the drone.
                    back.transform.localRotation = Quaternion.Euler(0f, 0f, 180f);
                    Gun(back, WEAPON_TYPE.DubbleShot, PLAYER_BULLET.DubbleShot, 0.3f);
                    break;
                }
                case DRONE_TYPE.DroneBlast: ShotGun(go, 1.5f); break;
                case DRONE_TYPE.DroneBarrier:
                case DRONE_TYPE.DroneDrain:
                case DRONE_TYPE.DroneReflect:
                    // These three drones have no gun. They hit by contact as Armor, Barrier over
                    // 2.5 and the other two over 1.5.
                    Build.Coll(go, type == DRONE_TYPE.DroneBarrier ? 2.5f : 1.5f);
                    Attack(go, WEAPON_TYPE.Armor);
                    break;
            }
            p.Drones[i] = new DronePrefabData { Type = type, Prefab = go };
        }

        // ---- enemies: one per EnemyNo; no movement scripts exist, so they stand where they spawn ----
        // (hit points, circle radius = m_Hankei, pool size); None and RandomEnemy have no prefab
        var enemySpec = new Dictionary<EnemyNo, (int hp, float radius, int pool)>
        {
            { EnemyNo.Zako, (20, 0.5f, 15) },             { EnemyNo.ZakoMove, (20, 0.5f, 15) },
            { EnemyNo.ZakoMoveHard, (40, 0.6f, 12) },     { EnemyNo.ZakoMoveFast, (20, 0.45f, 12) },
            { EnemyNo.Warm, (60, 0.6f, 6) },              { EnemyNo.Rotater, (300, 1.5f, 3) },
            { EnemyNo.Rocket, (30, 0.5f, 12) },           { EnemyNo.ZakoMoveAndStop, (30, 0.5f, 12) },
            { EnemyNo.ZakoFreeMove, (20, 0.5f, 15) },     { EnemyNo.ComeEscape, (30, 0.5f, 12) },
            { EnemyNo.LineMove, (20, 0.5f, 15) },         { EnemyNo.MiniRotater, (120, 1f, 4) },
            { EnemyNo.BounceSpeeder, (30, 0.5f, 12) },    { EnemyNo.ZakoAround, (20, 0.5f, 20) },
            { EnemyNo.RocketTargetCenter, (30, 0.5f, 12) }, { EnemyNo.BossCircle, (3000, 3f, 2) },
            { EnemyNo.CoverKiller, (60, 0.7f, 8) },       { EnemyNo.Pirate, (200, 0.8f, 1) },
        };
        GameObject Enemy(EnemyNo _no)
        {
            (int hp, float radius, int pool) spec = enemySpec[_no];
            GameObject go = Root("Enemy" + _no);
            go.tag = "EnemyWeak";
            Art(go, "Enemy/" + _no);
            // The head's collider is first in m_Colls. For Warm, the three body colliders follow
            // it.
            List<Collider2D> colls = new List<Collider2D> { Build.Coll(go, spec.radius) };
            if (_no == EnemyNo.Warm)
            {
                // the worm's body: segments behind the head, each a weak point
                for (int s = 1; s <= 3; s++)
                {
                    // Segments trail the head at y = -0.8, -1.6 and -2.4.
                    GameObject body = Build.Obj("Body" + s, go.transform, 0f, -0.8f * s);
                    body.tag = "EnemyWeak";
                    Art(body, "Enemy/WarmBody");
                    Build.Add<WarmBody>(body);
                    colls.Add(Build.Coll(body, 0.4f));
                }
            }
            EnemyCommonParam param = Build.Add<EnemyCommonParam>(go);
            param.MyEnmeyNo = _no;
            // Every enemy starts at full health: m_Hp = m_MaxHp.
            param.m_Hp = param.m_MaxHp = spec.hp;
            param.m_Hankei = spec.radius;
            param.m_ThisTransf = go.transform;
            Build.Set(param, "m_Colls", colls.ToArray());
            Build.Set(param, "m_StartAct", new UnityEngine.Events.UnityEvent());
            if (_no == EnemyNo.Pirate)
            {
                Build.Add<AiPirate>(go);
            }
            return go;
        }
        string[] enemyNames = Enum.GetNames(typeof(EnemyNo));
        p.Enemies = new EnemyData[enemyNames.Length];
        p.EnemyDeathEffects = new GameObject[enemyNames.Length];
        for (int i = 0; i < enemyNames.Length; i++)
        {
            EnemyNo no = (EnemyNo)i;
            bool real = enemySpec.ContainsKey(no);
            // None, RandomEnemy and any other value without a spec get no prefab and a pool of 0.
            // They still get a death effect.
            GameObject prefab = real ? Enemy(no) : null;
            // p.Pirate is the same object as the Pirate entry in p.Enemies, not a second template.
            if (no == EnemyNo.Pirate) { p.Pirate = prefab; }
            p.Enemies[i] = new EnemyData
            {
                m_EnemyPrefab = prefab,
                m_CanPoolNum = real ? enemySpec[no].pool : 0,
                m_PoolObjs = new List<GameObject>(),
            };
            p.EnemyDeathEffects[i] = Plain("Death" + enemyNames[i]);
        }
        // Every enemy in these two lists has a spec entry, and so a prefab.
        p.RandomEnemies = new[] { EnemyNo.Zako, EnemyNo.ZakoMove, EnemyNo.ZakoMoveFast, EnemyNo.ZakoFreeMove,
            EnemyNo.Rocket, EnemyNo.LineMove, EnemyNo.ComeEscape, EnemyNo.BounceSpeeder };
        p.VoyageEnemies = new[] { EnemyNo.Zako, EnemyNo.ZakoMove, EnemyNo.ZakoMoveHard, EnemyNo.ZakoMoveFast,
            EnemyNo.Warm, EnemyNo.Rocket, EnemyNo.ZakoFreeMove, EnemyNo.MiniRotater, EnemyNo.CoverKiller };

        // ---- effects: one per MAIN_EFFECT ----
        string[] effectNames = Enum.GetNames(typeof(MAIN_EFFECT));
        p.Effects = new GameObject[effectNames.Length];
        for (int i = 0; i < effectNames.Length; i++)
        {
            p.Effects[i] = Plain("Effect" + effectNames[i]);
        }

        // ---- money: taken by a fitted weapon's money sensor; SpawnMoney scales it by its worth ----
        p.Money = Root("Money");
        Art(p.Money, "Money");
        Build.Coll(p.Money, 0.5f);
        Build.Add<MoneyObj>(p.Money);

        // ---- weapon setter: a free slot of the ship's grid; a found weapon's collider meeting it fits it ----
        p.WeaponSetter = Root("WeaponSetter");
        Art(p.WeaponSetter, "WeaponSetter");
        // The WeaponSetter's 0.35 collider is built with false and handed to the script as m_Coll.
        Build.Set(Build.Add<WeaponSetter>(p.WeaponSetter), "m_Coll", Build.Coll(p.WeaponSetter, 0.35f, false));

        // ---- drone button: the button image, its canvas group and the drone's icon ----
        p.DroneButton = Root("DroneButton");
        Build.Add<Image>(p.DroneButton);
        DroneButton button = Build.Add<DroneButton>(p.DroneButton);
        Build.Set(button, "m_ButtonCanvas", Build.Add<CanvasGroup>(p.DroneButton));
        Build.Set(button, "m_DroneIconImage", Build.Image("Icon", p.DroneButton.transform));

        // ---- stage item: takes one hit per player attack ----
        p.StageItem = Root("StageItem");
        Art(p.StageItem, "StageItem");
        Build.Coll(p.StageItem, 1f);
        Build.Add<StageItem>(p.StageItem);

        // ---- rescue pod: opens for the ship, releasing its humans (their colliders off until they land) ----
        p.RescuePod = Root("RescuePod");
        Art(p.RescuePod, "RescuePod");
        Build.Coll(p.RescuePod, 1.5f);
        Build.Add<RescuePod>(p.RescuePod);
        for (int i = 0; i < 4; i++)
        {
            // i % 2 picks x and i < 2 picks y, which puts the four humans at the corners (±0.3,
            // ±0.3).
            GameObject human = Build.Obj("Human" + i, p.RescuePod.transform, i % 2 == 0 ? -0.3f : 0.3f, i < 2 ? -0.3f : 0.3f);
            Art(human, "Human");
            Build.Coll(human, 0.5f, false);
            Build.Add<Human>(human);
        }

        // ---- treasure, supernova (its toggling circle damages the weapons it touches), weapon sensor ----
        p.Treasure = Root("Treasure");
        Art(p.Treasure, "Treasure");
        Build.Coll(p.Treasure, 1.5f);
        Build.Add<Treasure>(p.Treasure);

        p.Supernova = Root("Supernova");
        // Tagged EnemyWeapon, not EnemyWeak like the enemies.
        p.Supernova.tag = "EnemyWeapon";
        Art(p.Supernova, "Supernova");
        Build.Coll(p.Supernova, 0.5f);
        Build.Add<Supernova>(p.Supernova);

        p.WeaponSensor = Root("WeaponSensor");
        Build.Set(Build.Add<WeaponSensorEffect>(p.WeaponSensor), "m_Effect", Build.Add<ParticleSystem>(p.WeaponSensor));

        // ---- boss-planet background objects ----
        p.StageObjs = new GameObject[3];
        for (int i = 0; i < p.StageObjs.Length; i++)
        {
            p.StageObjs[i] = Root("StageObj" + (WALL_DURABILITY)i);
            Art(p.StageObjs[i], "StageObj/" + (WALL_DURABILITY)i);
            Build.Add<StageObj>(p.StageObjs[i]).m_Durability = (WALL_DURABILITY)i;
        }

        // ---- the stage table ----
        // palettes as GameArchive's (Scene_GameStart): ground, player, enemy
        Color[][] palettes =
        {
            new[] { new Color(0.10f, 0.12f, 0.20f), new Color(0.40f, 0.90f, 1.00f), new Color(1.00f, 0.35f, 0.35f) },
            new[] { new Color(0.16f, 0.08f, 0.20f), new Color(1.00f, 0.85f, 0.30f), new Color(0.55f, 1.00f, 0.45f) },
            new[] { new Color(0.05f, 0.18f, 0.12f), new Color(0.95f, 0.95f, 0.95f), new Color(1.00f, 0.50f, 0.10f) },
            new[] { new Color(0.22f, 0.10f, 0.08f), new Color(0.45f, 1.00f, 0.60f), new Color(0.70f, 0.50f, 1.00f) },
            new[] { new Color(0.02f, 0.02f, 0.06f), new Color(1.00f, 0.45f, 0.80f), new Color(0.30f, 0.75f, 1.00f) },
        };
        // a group: which enemy, how many, where, seconds between spawns (0: all at once), seconds into the planet
        EnemyGroupData G(EnemyNo _no, int _num, ENEMY_SPAWN_AREA _area, float _interval, float _start = 0f)
        {
            // _start defaults to 0, so the group comes at the planet's start.
            return new EnemyGroupData { m_EnemyNo = _no, m_EnemyNum = _num, m_SpawnArea = _area, m_Interval = _interval, m_StartTime = _start };
        }
        // _palette indexes palettes and must be 0 to 4. Its three colours go to ground, player and
        // enemy in that order.
        StageData S(float _timer, int _palette, float _hpRate, bool _boss, params EnemyGroupData[] _groups)
        {
            return new StageData
            {
                m_EnemyGroups = _groups, Timer = _timer, IsBossStage = _boss, m_PaletteNo = _palette, m_EnemyHpRate = _hpRate,
                m_GroundColor = palettes[_palette][0], m_PlayerColor = palettes[_palette][1], m_EnemyColor = palettes[_palette][2],
            };
        }

        // index = planet number (a run starts on Planet 1; 0 is never played); past the table the planets are endless.
        // A Space Trucker run ends on reaching a planet whose enemies are tougher than 1x (MainFlow): here Planet 5.
        p.Stages = new[]
        {
            S(30f, 0, 1f, false, G(EnemyNo.Zako, 6, ENEMY_SPAWN_AREA.Free, 1f)),
            // Planet 1
            S(30f, 0, 1f, false,
                G(EnemyNo.Zako, 6, ENEMY_SPAWN_AREA.Free, 1.5f, 0f),
                G(EnemyNo.ZakoMove, 4, ENEMY_SPAWN_AREA.RandomCorner, 2f, 8f),
                G(EnemyNo.Zako, 8, ENEMY_SPAWN_AREA.LoopBox4, 1f, 16f)),
            // Planet 2
            S(30f, 1, 1f, false,
                G(EnemyNo.ZakoMove, 6, ENEMY_SPAWN_AREA.Free, 1f, 0f),
                G(EnemyNo.Warm, 2, ENEMY_SPAWN_AREA.Free, 3f, 6f),
                G(EnemyNo.LineMove, 8, ENEMY_SPAWN_AREA.LoopLine, 0.5f, 12f),
                G(EnemyNo.ZakoMoveFast, 6, ENEMY_SPAWN_AREA.RandomCorner, 1f, 20f)),
            // Planet 3: the boss planet (the BossCircle comes at once; escorts come from the endless groups)
            S(10f, 2, 1f, true, G(EnemyNo.Zako, 4, ENEMY_SPAWN_AREA.Free, 1f)),
            // Planet 4
            S(35f, 3, 1f, false,
                G(EnemyNo.Rocket, 6, ENEMY_SPAWN_AREA.RandomLine, 1f, 0f),
                G(EnemyNo.MiniRotater, 1, ENEMY_SPAWN_AREA.Center, 0f, 5f),
                G(EnemyNo.ZakoMoveHard, 6, ENEMY_SPAWN_AREA.PlayerPos, 2f, 12f),
                G(EnemyNo.ZakoAround, 10, ENEMY_SPAWN_AREA.PlayerAround, 0f, 22f)),
            // Planet 5
            S(40f, 4, 1.2f, false,
                G(EnemyNo.RandomEnemy, 10, ENEMY_SPAWN_AREA.Free, 1f, 0f),
                G(EnemyNo.Rotater, 1, ENEMY_SPAWN_AREA.Center, 0f, 8f),
                G(EnemyNo.CoverKiller, 4, ENEMY_SPAWN_AREA.RandomLine, 2f, 15f),
                G(EnemyNo.ZakoMoveAndStop, 8, ENEMY_SPAWN_AREA.RandomCorner, 1f, 25f)),
        };

        // endless planets draw from these (a boss planet's escorts from index 1 on)
        p.EndlessGroups = new[]
        {
            G(EnemyNo.Zako, 8, ENEMY_SPAWN_AREA.Free, 1f),
            G(EnemyNo.ZakoMove, 6, ENEMY_SPAWN_AREA.RandomCorner, 1.5f),
            G(EnemyNo.Warm, 3, ENEMY_SPAWN_AREA.Free, 3f),
            G(EnemyNo.Rocket, 5, ENEMY_SPAWN_AREA.RandomLine, 1f),
            G(EnemyNo.MiniRotater, 1, ENEMY_SPAWN_AREA.Center, 0f),
            G(EnemyNo.RandomEnemy, 8, ENEMY_SPAWN_AREA.Free, 1f),
            G(EnemyNo.ZakoAround, 10, ENEMY_SPAWN_AREA.PlayerAround, 0f),
        };

        // Voyage: the colours of a run (its enemies come from VoyageEnemies), and the groups a treasure sets off
        p.VoyageStages = new[] { S(0f, 4, 1f, false), S(0f, 1, 1f, false) };
        p.VoyageSpGroups = new[]
        {
            G(EnemyNo.ZakoAround, 12, ENEMY_SPAWN_AREA.PlayerAround, 0f),
            G(EnemyNo.ZakoMoveFast, 8, ENEMY_SPAWN_AREA.PlayerAround, 0.5f),
            G(EnemyNo.CoverKiller, 6, ENEMY_SPAWN_AREA.PlayerAround, 0f),
        };
        return p;
    }
}
