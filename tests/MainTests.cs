using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

// A run in Main as the player plays it, then the rules the runs rest on. Each run starts in the Dock and
// flies into a warp hole, as the player does; situations typed play meets only by luck (an enemy in the
// line of fire, a weapon at a known place) are set up through the game's own calls.
public class MainTests
{
    // ---- the player's hands and eyes ----

    static string N(float _v) { return _v.ToString(CultureInfo.InvariantCulture); }

    static string[] Fly(float _x, float _y, float _t)
    {
        // Numbers are written with the invariant culture's decimal point, whatever the machine's
        // culture is.
        return new[] { "stick left " + N(_x) + " " + N(_y), "wait " + N(_t), "release left" };
    }

    static string[] Aim(Vector2 _at)
    {
        // The offset is taken from where the ship is when the string is built, not when Play runs
        // it.
        Vector2 d = _at - Ship;
        return new[] { "stick right " + N(d.x) + " " + N(d.y) };
    }

    // straight at _to, stopping _short before it (a move covers 5 t + 1/3 units)
    static string FlyTo(Play _play, Vector2 _to, float _short = 0f)
    {
        Vector2 d = _to - Ship;
        // The time solves 5 t + 1/3 = distance - _short, with the speed scaled by MoveSpeedRate.
        // For example, 10 units at rate 1 takes (10 - 1/3) / 5 ≈ 1.93 s, and at rate 1.1 it takes
        // ≈ 1.76 s.
        return _play.Do(Fly(d.normalized.x, d.normalized.y, (d.magnitude - _short - 1f / 3f) / (5f * MainManager.I.MoveSpeedRate)));
    }

    // flies (nose ahead) toward a thing in short steps until within _reach of it or it is gone
    static string Chase(Play _play, Component _target, float _reach)
    {
        string s = "";
        // The loop is capped at 100 steps. A destroyed target tests false, so a thing picked up or
        // broken ends the chase as well.
        for (int i = 0; i < 100 && _target && Vector2.Distance(Ship, _target.transform.position) > _reach; i++)
        {
            Vector2 d = (Vector2)_target.transform.position - Ship;
            s += _play.Do("stick left " + N(d.normalized.x) + " " + N(d.normalized.y), "stick right " + N(d.x) + " " + N(d.y),
                "wait " + N(Mathf.Clamp((d.magnitude - _reach) / 5f, 0.1f, 1f)));
        }
        // The left stick is released even when no step ran, so the next command never starts with
        // the ship still moving.
        return s + _play.Do("release left");
    }

    static Vector2 Ship { get { return PlayerControler.I.GetPlayerTransf.position; } }

    static List<T> Live<T>() where T : Component
    {
        // Only objects active in the hierarchy count, so pooled enemies that were switched off
        // drop out. That is why enemies are checked with activeSelf, while broken weapons and
        // items are checked as destroyed objects.
        return EngineLoop.AllObjects().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).Where(c => c != null).ToList();
    }

    static string Text(string _name)
    {
        // Single throws unless exactly one object of that name carries a Text.
        return EngineLoop.AllObjects().Where(g => g.name == _name).Select(g => g.GetComponent<UnityEngine.UI.Text>()).Single(t => t != null).text;
    }

    static bool State(string _state) { return Commands.States().Contains(_state); }

    // a Zako appearing at the ship + (_dx, _dy), as a spawn group puts it
    static EnemyCommonParam Enemy(float _dx, float _dy)
    {
        return EnemyMgr.I.InstanceEnemy(EnemyNo.Zako, Ship + new Vector2(_dx, _dy)).GetComponent<EnemyCommonParam>();
    }

    static void TutorialsDone()
    {
        Play.Save(LOCAL_DATA.TutorialData, new LocalDataMgr.TutorialData { m_TutoDock = true, m_TutoMain = true });
    }

    // boots with the tutorials done (then _save), lets _dock act in the Dock, flies into the warp hole (or
    // door) at (_x, _y) and waits out the warp: Planet 1 (or the Voyage) is being played
    static Play Run(float _x = 0f, float _y = 7f, Action _save = null, Action _dock = null, int _seed = 1)
    {
        // The tutorials are saved before _save, so a test that saves its own TutorialData replaces
        // these flags.
        Play play = new Play(() => { TutorialsDone(); _save?.Invoke(); }, _seed);
        // _dock runs in the Dock scene, before the flight into the warp hole.
        _dock?.Invoke();
        play.Do(Fly(_x, _y, 1.5f));
        // The warp itself takes place during these 4 s.
        play.Do("wait 4");
        return play;
    }

    // flies into an enemy put ahead on the right
    static string Crash(Play _play)
    {
        // The wait of 1.6 s lets the new enemy finish fading in before the ship flies into it.
        Enemy(2f, 0f);
        return _play.Do("wait 1.6") + _play.Do(Fly(1f, 0f, 0.5f));
    }

    // back after a miss: backs off the enemy and waits out the shield
    static void ComeBack(Play _play, float _wait = 2.6f)
    {
        _play.Do("wait " + N(_wait));
        _play.Do(Fly(-1f, 0f, 0.5f));
        _play.Do("wait 2");
    }

    // the free slots of the ship's grid, as positions from the main cannon
    static string FreeSlots()
    {
        // A slot counts as free only while its collider is on. Both lists are sorted so the
        // comparison does not depend on object order.
        return string.Join(" ", Live<WeaponSetter>().Where(s => s.GetComponent<Collider2D>().enabled)
            .Select(s => "(" + N(s.transform.localPosition.x) + "," + N(s.transform.localPosition.y) + ")").OrderBy(s => s));
    }

    static string Slots(params string[] _cells) { return string.Join(" ", _cells.OrderBy(s => s)); }

    // ---- playing a run ----

    [Fact]
    public void StartRunAppliesUpgradesSupportAndShipThenTheTutorialOnce()
    {
        using (Play play = new Play(() => Play.Save(LOCAL_DATA.TutorialData, new LocalDataMgr.TutorialData { m_TutoDock = true })))
        {
            GameArchive.I.UpgradeLv(UPGRADE.Ship, WEAPON_TYPE.None, 0, UPGRADE_SHIP.Remain, UPGRADE_BOMB.None);
            GameArchive.I.UpgradeLv(UPGRADE.Bomb, WEAPON_TYPE.None, 0, UPGRADE_SHIP.None, UPGRADE_BOMB.Num);
            GameArchive.I.SetRandomSupport((int)RANDOM_SUPPORT.AddShipRemain);
            GameArchive.I.SetShipType(SHIP_TYPE.Double);
            string s = play.Do(Fly(0f, 7f, 1.5f)) + play.Do("wait 4");

            Assert.Contains("scene: Scene_Main", s);
            Assert.Contains("ZoneText: Planet 1", s);
            Assert.Contains("RemainText: 4", s);            // Remain Lv1: 3 ships, and the support's one
            Assert.Contains("BombNumText: 2", s);
            Assert.Contains("SupportText: +Add Ship", s);
            // Double: a SingleShot on one side of the cannon, an Engine on each corner of the other
            Assert.Equal(new[] { "Engine 4,6", "Engine 6,6", "SingleShot 5,4" }, Live<WeaponData>()
                .Where(w => w.m_IsSet && w.name != "MainCannon").Select(w => w.m_WeaponType + " " + w.m_SettingIndexX + "," + w.m_SettingIndexY).OrderBy(w => w));
            Assert.Equal(3, MainManager.I.EquipedWeaponNum);
            Assert.True(State("MainFlow.Tutorial") && State("UiMainTutorial.Main"));

            // The Main tutorial takes three OK presses to close.
            play.Do("push UiMainTutorial PushOk", "push UiMainTutorial PushOk", "push UiMainTutorial PushOk");
            Assert.True(State("MainFlow.Gaming"));

            // the next run: no tutorial, and the support and the ship were for one run only
            play.Restart();
            // The tutorial was saved as done, so this run goes straight to play.
            s = play.Do(Fly(0f, 7f, 1.5f)) + play.Do("wait 4");
            Assert.True(State("MainFlow.Gaming"));
            Assert.Contains("RemainText: 3", s);
            Assert.Equal(0, MainManager.I.EquipedWeaponNum);
        }
    }

    [Fact]
    public void APlanetScoresKillsTakesCashAndEndsOnItsTimer()
    {
        // one music track chosen: each planet plays it again
        using (Play play = Run(_save: () => Play.Save(LOCAL_DATA.GameData, new LocalDataMgr.GameData { m_SelectedMusicList = { (int)BgmType.InGame01 } })))
        {
            // cash is picked up by a fitted weapon's sensor (the cannon's): fly over it
            MainManager.I.SpawnMoney(EnemyNo.Zako, Ship + new Vector2(3f, 0f));
            string s = play.Do(Fly(1f, 0f, 0.6f));
            // 0.6 s covers 5 × 0.6 + 1/3 ≈ 3.33 units, past the cash at 3.
            Assert.True(Ship.x > 3f);
            Assert.Contains("CashText: 10", s);

            // the cannon fires along the nose: an enemy ahead dies for its score
            EnemyCommonParam zako = Enemy(0f, 4f);
            s = play.Do("wait 2.5");
            Assert.False(zako.gameObject.activeSelf);
            Assert.Contains("StageScoreText: 100", s);

            // the stage table: Planet 1 sends Zako from the start, ZakoMove into the corners from 8 s on (2 s apart)
            play.Do("wait " + N(MainManager.I.StageTimer - 20.5f));
            Assert.Contains(Live<EnemyCommonParam>(), e => e.MyEnmeyNo == EnemyNo.Zako);
            Assert.DoesNotContain(Live<EnemyCommonParam>(), e => e.MyEnmeyNo == EnemyNo.ZakoMove);
            play.Do("wait 2.5");
            Assert.Contains(Live<EnemyCommonParam>(), e => e.MyEnmeyNo == EnemyNo.ZakoMove);
            Assert.All(Live<EnemyCommonParam>().Where(e => e.MyEnmeyNo == EnemyNo.ZakoMove), e => Assert.Equal(24f, Math.Abs(e.transform.position.x)));

            // the timer ends the planet; its score moves over at its rate (Planet 1: 1, Planet 2: 1.1)
            s = play.Do("wait 24");
            Assert.Contains("ZoneText: Planet 2", s);
            Assert.Contains("StageRateText: 1.1", s);
            Assert.Equal(200, MainManager.I.Score);   // this kill and a Zako the table put in the line of fire
            Enemy(0f, 4f);
            s = play.Do("wait 2") + play.Do("wait 30");
            Assert.Contains("ZoneText: Planet 3", s);
            // 200 plus a Planet 2 kill of 100 at rate 1.1 gives 110, so the total is 310.
            Assert.Equal(310, MainManager.I.Score);

            // Planet 3 is a boss planet: its timer waits for the boss
            Assert.Single(Live<EnemyCommonParam>(), e => e.MyEnmeyNo == EnemyNo.BossCircle);
            // Fifteen seconds pass with the boss alive, yet the planet does not change.
            play.Do("wait 15");
            Assert.Equal(3, MainManager.I.CurrentStageNo);
        }
    }

    [Fact]
    public void FitAWeaponThenItWearsDownAndBreaks()
    {
        using (Play play = Run())
        {
            // an Engine lying ahead of the right-hand free slot
            WeaponData engine = UnityEngine.Object.Instantiate(StageMgr.I.GetWeaponPrefab(WEAPON_TYPE.Engine), Ship + new Vector2(1f, 3f),
                Quaternion.identity, StageMgr.I.m_WeaponParent).GetComponent<WeaponData>();
            // 0.6 s up carries the right-hand slot at (1,0) about 3.33 units, under the Engine
            // lying at (1,3).
            play.Do(Fly(0f, 1f, 0.6f));
            Assert.True(engine.m_IsSet);
            Assert.Equal(new Vector3(1f, 0f, 0f), engine.transform.localPosition);
            Assert.Equal(1, MainManager.I.EquipedWeaponNum);
            Assert.Equal(4, MainManager.I.EquipWeaponMax);
            Assert.Equal(1.1f, MainManager.I.MoveSpeedRate, 3);

            // an enemy against it (clear of the ship and of the cannon's line) wears it down, then breaks it
            Enemy(1.3f, -0.3f);
            play.Do("wait 2");
            Assert.InRange(engine.m_Hp, 1, 3);
            play.Do("wait 4");
            // A broken weapon is destroyed, not just switched off, so the object itself tests
            // false.
            Assert.False(engine);
            Assert.Equal(0, MainManager.I.EquipedWeaponNum);
            Assert.Equal(1f, MainManager.I.MoveSpeedRate, 3);
        }
    }

    [Fact]
    public void ShootingTheStageItemAndTheStageBomb()
    {
        using (Play play = Run(_seed: 5))   // Planet 1 has a stage item (10 hits)
        {
            StageItem item = Live<StageItem>().Single();
            string s = play.Do(Aim(item.transform.position)) + play.Do("wait 5");
            Assert.False(item);
            Assert.Contains("PlayerLog/LogText: +2 SLOT!", s);   // this seed's draw of the item effects
            Assert.Equal(6, MainManager.I.EquipWeaponMax);

            // shooting the stage bomb blows up the enemies around it (this one off the line of fire)
            StageBomb bomb = Live<StageBomb>().Single(b => b.name == "StageBomb");
            // side is the ship-to-bomb direction turned a quarter, so the Zako sits beside the
            // bomb, out of the cannon's line.
            Vector2 at = bomb.transform.position, side = new Vector2(at.y - Ship.y, Ship.x - at.x).normalized;
            EnemyCommonParam zako = EnemyMgr.I.InstanceEnemy(EnemyNo.Zako, at + side * bomb.transform.localScale.x * 0.25f).GetComponent<EnemyCommonParam>();
            // The Zako fades in first, and only then is the bomb shot.
            play.Do("wait 1.6");
            play.Do(Aim(at));
            play.Do("wait 2.5");
            Assert.False(zako.gameObject.activeSelf);
            Assert.False(bomb.gameObject.activeSelf);
        }
    }

    [Fact]
    public void AStageItemLeftAloneGoesWithItsPlanetAndTheNextPlanetRollsAgain()
    {
        using (Play play = Run(_seed: 7))   // Planets 1 and 2 both draw a stage item
        {
            StageItem item = Live<StageItem>().Single();
            string s = play.Do("wait 33");
            Assert.Contains("Canvas/ZoneText: Planet 2", s);
            Assert.False(item);
            Assert.Single(Live<StageItem>());
            // The new item's count, 20, is not Planet 1's 10, so the item was drawn again.
            Assert.Equal("20", Text("StageItemText"));
        }
    }

    [Fact]
    public void PlayerBombClearsTheEnemiesAroundWhileBombsLast()
    {
        using (Play play = Run())
        {
            EnemyCommonParam zako = Enemy(4f, -2f);   // off the line of fire, within the bomb's reach
            play.Do("wait 1.6");
            // The run starts with one bomb, so a single push leaves 0.
            string s = play.Do("push MainManager RcvUseBomb");
            Assert.Contains("BombNumText: 0", s);
            Assert.True(MainManager.I.IsNoDamage);
            play.Do("wait 1.2");
            Assert.False(zako.gameObject.activeSelf);
            Assert.True(int.Parse(Text("StageScoreText")) >= 100);
            // The no-damage time granted by the bomb is over within these 1.2 s.
            Assert.False(MainManager.I.IsNoDamage);

            // none left: the button does nothing
            zako = Enemy(4f, -2f);
            // With no bombs left, the push must leave the new Zako alive.
            play.Do("wait 1.6", "push MainManager RcvUseBomb", "wait 1.2");
            Assert.True(zako.gameObject.activeSelf);
        }
    }

    [Fact]
    public void DroneButtonLaunchesADroneThatFollowsThenLeaves()
    {
        using (Play play = Run(_dock: () =>
        {
            GameArchive.I.UpgradeLv(UPGRADE.Drone, WEAPON_TYPE.None, 2, UPGRADE_SHIP.None, UPGRADE_BOMB.None);   // one button
        }))
        {
            Assert.Single(Live<DroneButton>());
            play.Do("push DroneButton PushDroneButton");
            DroneData drone = Live<DroneData>().Single();

            // it follows the ship (behind it), the button is spent, and it leaves after its time
            play.Do(Fly(1f, 0f, 1f));
            play.Do("wait 1");
            Assert.True(Vector2.Distance(drone.transform.position, Ship + new Vector2(0f, -2f)) < 0.5f);
            // A second push while the drone is out does not launch another.
            play.Do("push DroneButton PushDroneButton");
            Assert.Single(Live<DroneData>());
            play.Do("wait 8.5");
            Assert.Empty(Live<DroneData>());
        }
    }

    [Fact]
    public void MissesResurrectionAndResult()
    {
        using (Play play = Run(_save: () =>
        {
            Play.Save(LOCAL_DATA.GameData, new LocalDataMgr.GameData { m_Cash = 1000, m_ShipUnlockLv = 1, m_Exp = 199 });
            Play.Save(LOCAL_DATA.RankingData, new LocalDataMgr.RankingData { Highscore = 500, SurvivePlanet = 1 });
        }))
        {
            // some cash picked up; ten enemies around, one bomb: 1000 for the planet; on to Planet 3
            MainManager.I.SpawnMoney(EnemyNo.Zako, Ship + new Vector2(1f, 0f));
            // Ten Zako sit on a circle of radius 3, 0.6 rad apart, which covers 6 rad, nearly the
            // whole way round.
            for (int i = 0; i < 10; i++) { Enemy(3f * Mathf.Cos(i * 0.6f), 3f * Mathf.Sin(i * 0.6f)); }
            play.Do("wait 1.6", "push MainManager RcvUseBomb", "wait 30", "wait 34");
            Assert.Equal(3, MainManager.I.CurrentStageNo);
            int score = MainManager.I.Score, cash = MainManager.I.Cash;
            // Ten kills at 100 each make the 1000.
            Assert.True(score >= 1000 && cash >= 10);

            // flying into an enemy costs a ship; the ship comes back shielded
            string s = Crash(play);
            Assert.Contains("RemainText: 1", s);
            Assert.True(State("MainFlow.Miss"));
            play.Do("wait 2.6");
            Assert.True(State("MainFlow.Gaming") && MainManager.I.IsNoDamage);
            // No extra wait is given, because the 2.6 s for the shield was waited just above.
            ComeBack(play, 0f);

            // the last ship lost on Planet 3: the resurrection offer; watched, the ship is back with a bomb
            Crash(play);
            ComeBack(play);
            Crash(play);
            play.Do("wait 1.5");
            Assert.True(State("UiResurrection.Wait"));
            s = play.Do("push UiResurrection PushWatchAd", "wait 1.5");
            Assert.Contains("BombNumText: 1", s);
            Assert.True(State("MainFlow.Gaming"));
            ComeBack(play, 0f);

            // no second offer: the result, with the watched ad's bonus, the high score, the planets, the cash kept,
            // the experience and a new ship
            s = Crash(play) + play.Do("wait 8");
            Assert.Contains("ScoreResultText: " + score, s);
            Assert.Contains("HighScore: HIGH SCORE!", s);
            Assert.Contains("MoneyResultText: " + cash + " + 300", s);
            Assert.Equal(score, LocalDataMgr.I.m_RankingData.Highscore);
            // The ship was lost on Planet 3, so 2 planets survived, beating the saved 1.
            Assert.Equal(2, LocalDataMgr.I.m_RankingData.SurvivePlanet);
            Assert.Equal(1000 + cash + 300, LocalDataMgr.I.m_GameData.m_Cash);
            // One more point takes the 199 to 200, and the unlock level goes from 1 to 2.
            Assert.Equal(200, LocalDataMgr.I.m_GameData.m_Exp);
            Assert.Equal(2, LocalDataMgr.I.m_GameData.m_ShipUnlockLv);
            Assert.Contains("ShipNameText: Snake", s);
            Assert.True(State("UiResult.UnlockShip"));

            // a later video on the same result, closed early, pays nothing
            AdMobReward.EndWithoutReward = true;
            try { s = play.Do("push UiResult PushAdBonusButton", "wait 0.5"); }
            finally { AdMobReward.EndWithoutReward = false; }
            Assert.Contains("Could not receive the rewards.", s);
            Assert.Equal(1000 + cash + 300, LocalDataMgr.I.m_GameData.m_Cash);

            play.Do("push UiResult CloseUnlockPanel", "wait 1", "push UiResult PushedRetry", "wait 5");
            Assert.Equal(1, MainManager.I.CurrentStageNo);
            Assert.True(State("MainFlow.Gaming"));
        }
    }

    [Fact]
    public void PauseResumeReplayQuit()
    {
        using (Play play = Run())
        {
            play.Do("push MainFlow PushPause", "wait 0.5");
            Assert.True(State("MainFlow.Pause") && State("UiPause.Wait"));
            float timer = MainManager.I.StageTimer;
            play.Do(Fly(1f, 0f, 1f));
            // While paused, neither the timer nor the ship moves.
            Assert.Equal(timer, MainManager.I.StageTimer);
            Assert.Equal(Vector2.zero, Ship);

            play.Do("push UiPause PushResume", "wait 0.5");
            Assert.True(State("MainFlow.Gaming"));
            Assert.True(MainManager.I.StageTimer < timer);

            // replay: a new run from Planet 1
            MainManager run = MainManager.I;
            play.Do("wait 5", "push MainFlow PushPause", "wait 0.5", "push UiPause PushReplay", "wait 5");
            // A replay builds a new MainManager rather than resetting the old one.
            Assert.NotSame(run, MainManager.I);
            Assert.True(State("MainFlow.Gaming"));
            Assert.True(MainManager.I.StageTimer > 27f);

            string s = play.Do("push MainFlow PushPause", "wait 0.5", "push UiPause PushQuit", "wait 2.5");
            Assert.Contains("scene: Scene_Dock", s);
        }
    }

    [Fact]
    public void VoyageIsEndlessWithItsSignalsRescueAndSupernova()
    {
        // The (4, 6) warp leads to the Voyage. SurvivePlanet 10 comes with it, and the rescue
        // tutorial is marked done so it does not stop play.
        using (Play play = Run(4f, 6f, () =>
        {
            Play.Save(LOCAL_DATA.RankingData, new LocalDataMgr.RankingData { SurvivePlanet = 10 });
            Play.Save(LOCAL_DATA.TutorialData, new LocalDataMgr.TutorialData { m_TutoDock = true, m_TutoMain = true, m_TutoRescue = true });
        }, _seed: 6))
        {
            Assert.True(GameArchive.I.IsModeVoyage);
            Assert.True(State("MainFlow.Gaming"));
            Assert.Equal("Take a Voyage", MainBinder.I.m_ZoneText.text);

            // a kill scores at once (no planet score)
            Enemy(0f, 4f);
            string s = play.Do("wait 2.5");
            // In the Voyage, kills go straight to ScoreText instead of to a planet score.
            Assert.Contains("ScoreText: 100", s);

            // endless: no timer ends it; enemies keep coming and get tougher; every 50 s a signal (this seed: a
            // pirate with a bounty, who gets away after 20 s)
            s = play.Do("wait 50");
            Assert.DoesNotContain("ZoneText", s);
            Assert.True(StageMgr.I.EnemyHpRate > 1f);
            Assert.Contains("LogText: Kill Pirate for Bounties!", s);
            Assert.Single(Live<AiPirate>());
            play.Do("wait 21");
            Assert.Equal("The Pirate Escaped", Text("LogText"));
            Assert.Empty(Live<AiPirate>());

            // a rescue signal: touch the pod (far out: the debug shield for the flight), then one of its crew
            play.Do("push UiMainDebug PushMuteki");
            int before = MainManager.I.Score;
            StageMgr.I.SpawnRescuePod();
            RescuePod pod = Live<RescuePod>().Single();
            s = Chase(play, pod, 1.5f);
            s += play.Do("wait 2.5");
            // The crew member nearest the ship is the one chased.
            Human human = Live<Human>().OrderBy(h => Vector2.Distance(h.transform.position, Ship)).First();
            s += Chase(play, human, 0.5f);
            Assert.False(human);
            Assert.Contains("LogText: Rescue! | SCORE +6000", s);
            int rescued = LocalDataMgr.I.m_GameData.m_RescueNum;
            Assert.True(rescued >= 1 && MainManager.I.Score - before >= 6000 * rescued);

            // a supernova grows, shrinks and goes after 13 s; its blinking circle stops with it
            StageMgr.I.SpawnNovaVoyage();
            Collider2D nova = Live<Supernova>().Single().GetComponent<Collider2D>();
            play.Do("wait 13.5");
            Assert.Empty(Live<Supernova>());
            // Once the nova is gone, the collider's enabled state no longer changes, checked
            // twice, 0.6 s apart.
            bool blink = nova.enabled;
            play.Do("wait 0.6");
            Assert.Equal(blink, nova.enabled);
            play.Do("wait 0.6");
            Assert.Equal(blink, nova.enabled);
        }
    }

    [Fact]
    public void MainDebugPanelSwitchesEachCheat()
    {
        using (Play play = Run(_dock: () => GameArchive.I.SetShipType(SHIP_TYPE.Single)))
        {
            string s = play.Do("push UiMainDebug SwitchDebugPanel");
            Assert.Contains("DEBUG:", s);
            Assert.Equal(0f, Time.timeScale);
            s = play.Do("push UiMainDebug SendDebugAddRemain", "push UiMainDebug SendDebugScorex100", "push UiMainDebug SendDebugMoneyx100",
                "push UiMainDebug PushMuteki", "push UiMainDebug PushNoDeathEnemy", "push UiMainDebug PushNoWeaponDamage",
                "push UiMainDebug SendDebugManyWeapon", "push UiMainDebug SwitchDebugPanel");
            Assert.Contains("RemainText: 3", s);
            Assert.Equal(1f, Time.timeScale);

            // no enemy death: it stands in the line of fire; invincible: flying into it costs nothing
            EnemyCommonParam zako = Enemy(0f, 3f);
            play.Do("wait 3");
            Assert.True(zako.gameObject.activeSelf);
            play.Do(Fly(0f, 1f, 0.5f));
            play.Do("wait 1");
            Assert.True(State("MainFlow.Gaming"));
            Assert.Equal("3", MainBinder.I.m_PlayerHp.text);
            play.Do(Fly(0f, -1f, 0.5f));

            // no weapon damage: an enemy against a fitted weapon leaves it whole
            WeaponData gun = Live<WeaponData>().First(w => w.m_IsSet && w.name != "MainCannon");
            // The enemy is put beyond the gun along its own sideways offset, so it touches the gun
            // and not the ship.
            EnemyMgr.I.InstanceEnemy(EnemyNo.Zako, (Vector2)gun.transform.position + new Vector2(gun.transform.localPosition.x * 0.4f, 0f));
            play.Do("wait 3");
            Assert.Equal(4, gun.m_Hp);

            // enemies die again, for score x100; cash x100
            play.Do("push UiMainDebug PushNoDeathEnemy", "wait 1");
            Assert.False(zako.gameObject.activeSelf);
            // One kill of 100 at x100 is at least 10000.
            Assert.True(int.Parse(Text("StageScoreText")) >= 10000);
            int cash = MainManager.I.Cash;
            MainManager.I.SpawnMoney(EnemyNo.Zako, Ship + new Vector2(-3f, 0f));
            play.Do(Fly(-1f, 0f, 0.6f));
            // A Zako's drop of 10 at x100 gives 1000.
            Assert.Equal(cash + 1000, MainManager.I.Cash);

            // many weapons: the next planet lays out five times as many
            play.Do("wait 30");
            Assert.True(Live<WeaponData>().Count(w => !w.m_IsSet) >= 5);
        }
    }

    // ---- the rules the runs rest on ----

    [Fact]
    public void EndlessPlanetsPastTheTable()
    {
        using (Play play = Run())
        {
            // (invincible, so that the planets run their course) Planet 9, past the table's five: generated, five
            // groups over its 30 s (the first after 3 s), none started yet, enemies 10 % tougher (every third planet)
            Build.Set(MainManager.I, "m_CurrentStageNo", 8);
            play.Do("push UiMainDebug PushMuteki", "wait 33");
            StageData planet = StageMgr.I.GetCurrentStageData;
            Assert.Equal(9, MainManager.I.CurrentStageNo);
            Assert.False(planet.IsBossStage);
            Assert.Equal(30f, planet.Timer);
            Assert.Equal(new[] { 3f, 6f, 12f, 18f, 24f }, planet.m_EnemyGroups.Select(g => g.m_StartTime));
            Assert.All(planet.m_EnemyGroups, g => Assert.True(!g.m_WasStarted && g.m_Count == 0));
            Assert.Equal(1.1f, StageMgr.I.EnemyHpRate, 3);
            // 26 s reaches past the last group's start at 24 s.
            play.Do("wait 26");
            Assert.All(planet.m_EnemyGroups, g => Assert.True(g.m_WasStarted));

            // Planet 10, a fifth: a boss planet of 10 s with no groups; it waits for the boss
            play.Do("wait 10");
            planet = StageMgr.I.GetCurrentStageData;
            Assert.Equal(10, MainManager.I.CurrentStageNo);
            Assert.True(planet.IsBossStage);
            Assert.Equal(10f, planet.Timer);
            EnemyCommonParam boss = Live<EnemyCommonParam>().Single(e => e.MyEnmeyNo == EnemyNo.BossCircle);
            // Twelve seconds pass beyond the 10 s timer, and the planet stays while the boss
            // lives.
            play.Do("wait 12");
            Assert.Equal(10, MainManager.I.CurrentStageNo);

            // the boss bombed: Planet 11 has six groups
            FlyTo(play, boss.transform.position, 6.5f);
            play.Do("push MainManager RcvUseBomb", "wait 1.5");
            Assert.False(boss.gameObject.activeSelf);
            play.Do("wait 13");
            Assert.Equal(11, MainManager.I.CurrentStageNo);
            Assert.Equal(new[] { 3f, 5f, 10f, 15f, 20f, 25f }, StageMgr.I.GetCurrentStageData.m_EnemyGroups.Select(g => g.m_StartTime));
        }
    }

    [Fact]
    public void FreeSlotsFollowTheGridAndAWornOutWeaponFreesItsCell()
    {
        using (Play play = Run(_dock: () => GameArchive.I.SetShipType(SHIP_TYPE.Defender)))
        {
            // four Armors around the cannon: the cells next to them are free; the ship is full (4 of 4)
            Assert.Equal(Slots("(0,-2)", "(-2,0)", "(2,0)", "(0,2)", "(-1,-1)", "(1,-1)", "(-1,1)", "(1,1)"), FreeSlots());
            Assert.False(MainManager.I.CanEquip);
            WeaponData engine = UnityEngine.Object.Instantiate(StageMgr.I.GetWeaponPrefab(WEAPON_TYPE.Engine), Ship + new Vector2(2f, 3f),
                Quaternion.identity, StageMgr.I.m_WeaponParent).GetComponent<WeaponData>();
            play.Do(Fly(0f, 1f, 0.6f));
            // The Engine now lies at the right-hand free cell but stays loose, because the ship is
            // full.
            Assert.True(Vector2.Distance(engine.transform.position, Ship + new Vector2(2f, 0f)) < 0.75f);
            Assert.False(engine.m_IsSet);

            // an enemy against the right-hand Armor (6 hit points): one a second while it touches, then it breaks
            WeaponData armor = Live<WeaponData>().Single(w => w.m_IsSet && w.transform.localPosition == new Vector3(1f, 0f, 0f));
            play.Do("wait 1");   // (the enemy pool's first fade-ins over)
            Enemy(1.45f, 0f);
            // The first hit lands once the fade-in is over. The hit points then hold for the rest
            // of the second and drop again after it.
            play.Do("wait 1.6");
            Assert.Equal(5, armor.m_Hp);
            play.Do("wait 0.5");
            Assert.Equal(5, armor.m_Hp);
            play.Do("wait 0.6");
            Assert.Equal(4, armor.m_Hp);
            // The sprite's alpha follows the remaining hit points: 4 of 6 gives 0.667.
            Assert.Equal(4f / 6f, armor.m_SpriteR.color.a, 3);
            play.Do("wait 4.5");
            Assert.False(armor);
            Assert.Equal(3, MainManager.I.EquipedWeaponNum);
            // With the Armor at (1,0) gone, (1,0) opens next to the cannon, and (2,0) is no longer
            // free because nothing fitted touches it.
            Assert.Equal(Slots("(0,-2)", "(-2,0)", "(1,0)", "(0,2)", "(-1,-1)", "(1,-1)", "(-1,1)", "(1,1)"), FreeSlots());
        }
    }

    [Theory]
    [InlineData(0f, 7f, 2, true, 0f, "MainFlow.Result")]             // before Planet 3
    [InlineData(0f, 7f, 3, false, 0f, "MainFlow.Result")]            // the Dock tutorial not done
    [InlineData(0f, 7f, 3, true, 0f, "MainFlow.WcallResurrect")]
    [InlineData(4f, 6f, 0, true, 0f, "MainFlow.Result")]             // Voyage: the enemies not tougher yet
    [InlineData(4f, 6f, 0, true, 30f, "MainFlow.WcallResurrect")]    // Voyage: 50 enemies on
    public void LosingShipsSpareThenOfferOrResult(float _x, float _y, int _planet, bool _tutoDock, float _wait, string _state)
    {
        using (Play play = Run(_x, _y, () => Play.Save(LOCAL_DATA.RankingData, new LocalDataMgr.RankingData { SurvivePlanet = 10 })))
        {
            if (_planet > 0) { Build.Set(MainManager.I, "m_CurrentStageNo", _planet); }
            // The flag is set in memory after boot, so it counts only for this run.
            LocalDataMgr.I.m_TutorialData.m_TutoDock = _tutoDock;
            play.Do("wait " + N(_wait));

            // a spare ship: one down (a second hit while it is down costs nothing), back after 2.5 s
            MainManager.I.RcvPlayerMiss();
            MainManager.I.RcvPlayerMiss();
            Assert.Equal("1", MainBinder.I.m_PlayerHp.text);
            Assert.True(State("MainFlow.Miss"));
            // 2.6 s is just past the 2.5 s comeback.
            play.Do("wait 2.6");
            Assert.True(State("MainFlow.Gaming"));
            play.Do("wait 2.5");
            MainManager.I.RcvPlayerMiss();
            play.Do("wait 5");
            Assert.Equal("0", MainBinder.I.m_PlayerHp.text);

            // With no ship left, this miss either ends in the result or brings the offer,
            // depending on the planet, the Dock tutorial and, in the Voyage, the time played.
            MainManager.I.RcvPlayerMiss();
            Assert.True(State(_state));
        }
    }

    [Theory]
    // not beaten; a planet record; experience short of the next ship
    [InlineData(false, 9999, 1, 1, 100, 9999, 0, 3, 1, 105)]
    // beaten; no planet record; the last ship unlocked already: no experience
    [InlineData(false, 100, 20, 26, 600000, 5000, 0, 20, 26, 600000)]
    // a voyage: its own high score, no planets
    [InlineData(true, 100, 10, 1, 100, 100, 5000, 10, 1, 105)]
    public void ResultRecordsHighScorePlanetsAndExperience(bool _voyage, int _high, int _planets, int _lv, int _exp,
        int _newHigh, int _newVoyageHigh, int _newPlanets, int _newLv, int _newExp)
    {
        using (Play play = Run(_voyage ? 4f : 0f, _voyage ? 6f : 7f, () =>
        {
            Play.Save(LOCAL_DATA.GameData, new LocalDataMgr.GameData { m_ShipUnlockLv = _lv, m_Exp = _exp });
            Play.Save(LOCAL_DATA.RankingData, new LocalDataMgr.RankingData { Highscore = _high, SurvivePlanet = _planets });
        }))
        {
            Build.Set(MainManager.I, "m_CurrentStageNo", 4);
            MainManager.I.DirectAddMainScore(5000);
            string s = "";
            for (int i = 0; i < 3; i++) { MainManager.I.RcvPlayerMiss(); s += play.Do("wait 5"); }
            // On Planet 4 the resurrection offer comes up, and it is declined so the result
            // follows.
            s += play.Do("push UiResurrection PushNoAd", "wait 10");   // (Planet 4: the offer, declined)
            Assert.True(State("UiResult.Wait"));
            // The banner shows exactly when either high score changed.
            Assert.Equal(_newHigh != _high || _newVoyageHigh > 0, s.Contains("HighScore: HIGH SCORE!"));

            // The restart reloads the save, so the checks below read what the result wrote.
            play.Restart();   // as saved
            Assert.Equal(_newHigh, LocalDataMgr.I.m_RankingData.Highscore);
            Assert.Equal(_newVoyageHigh, LocalDataMgr.I.m_RankingData.HighYoyageScore);
            Assert.Equal(_newPlanets, LocalDataMgr.I.m_RankingData.SurvivePlanet);
            Assert.Equal(_newLv, LocalDataMgr.I.m_GameData.m_ShipUnlockLv);
            Assert.Equal(_newExp, LocalDataMgr.I.m_GameData.m_Exp);
        }
    }

    [Theory]
    [InlineData(-2f, 7f, 7, 18)]    // Space Trucker: cash x0.7, enemies x0.9
    [InlineData(0f, 7f, 10, 20)]    // Star Fighter: as they are
    [InlineData(2f, 7f, 13, 22)]    // Garactic Ace (open from 15 planets): cash x1.3, enemies x1.1
    public void DifficultyScalesCashAndEnemyHitPoints(float _x, float _y, int _cash, int _hp)
    {
        using (Play play = Run(_x, _y, () => Play.Save(LOCAL_DATA.RankingData, new LocalDataMgr.RankingData { SurvivePlanet = 15 })))
        {
            MainManager.I.SpawnMoney(EnemyNo.Zako, Ship + new Vector2(3f, 0f));   // a Zako's drop: 10
            play.Do(Fly(1f, 0f, 0.6f));
            // The drop of 10 is scaled by the difficulty: 10 × 0.7 = 7 and 10 × 1.3 = 13.
            Assert.Equal(_cash, MainManager.I.Cash);
            // The Zako's 20 hit points are scaled the same way: 20 × 0.9 = 18 and 20 × 1.1 = 22.
            Assert.Equal(_hp, Enemy(0f, -5f).m_Hp);                             // a Zako: 20 on Planet 1
        }
    }
}
