/*
 * Play-through tests of the dock scene. Each test boots the game through a Play built from a setup
 * action that writes the saved data (in one test also a seed). It then drives the game with text
 * commands given to play.Do: stick, wait, release, push and slide. Each test checks the text that
 * comes back, the flow states from Commands.States() and, after play.Restart, the saved data.
 * Asserting after Restart is what shows a change was kept and not only displayed. The helpers
 * write the usual starting data, build the stick lines to a ring object, read levels and cash, and
 * find objects by hierarchy path.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DockTests
{
    /// <summary>
    /// Writes the three saved records a test starts from. m_TutoDock is set so the flow starts in
    /// DockFlow.Wait. BootShowsSavedDataAndTheTutorialOnce writes no TutorialData and so gets
    /// DockFlow.Tutorial instead.
    /// </summary>
    static void Data(int _cash, int _shipUnlockLv = 1, bool _gift = false, int _survivePlanet = 0)
    {
        Play.Save(LOCAL_DATA.GameData, new LocalDataMgr.GameData { m_Cash = _cash, m_ShipUnlockLv = _shipUnlockLv, m_HaveGift = _gift });
        Play.Save(LOCAL_DATA.TutorialData, new LocalDataMgr.TutorialData { m_TutoDock = true });
        Play.Save(LOCAL_DATA.RankingData, new LocalDataMgr.RankingData { SurvivePlanet = _survivePlanet });
    }

    // the stick lines that fly from the centre to the ring object at (x, y) and stop there
    static string[] FlyTo(int _x, int _y)
    {
        return new[] { "stick left " + _x + " " + _y, "wait 1.5", "release left" };
    }

    /// <summary>
    /// Reads a level through GameArchive. The element, ship and bomb arguments select the row, as
    /// in the PlayerPrefs keys the tests write by hand.
    /// </summary>
    static int Lv(UPGRADE _type, WEAPON_TYPE _weapon, int _element = 0, UPGRADE_SHIP _ship = UPGRADE_SHIP.None, UPGRADE_BOMB _bomb = UPGRADE_BOMB.None)
    {
        return GameArchive.I.GetUpgradeLv(_type, _weapon, _element, _ship, _bomb);
    }

    /// <summary>
    /// Joins names from the root down with '/', so the first level pip is
    /// "UpgradeCanvas/UpgradePanel/Setter_Ship/Remain/Level/Lv1". A root object gives its bare
    /// name.
    /// </summary>
    static string PathOf(Transform _t)
    {
        return _t.parent == null ? _t.name : PathOf(_t.parent) + "/" + _t.name;
    }

    /// <summary>
    /// Takes the first object whose path matches. First throws when none does, so a wrong path
    /// fails the test at this call.
    /// </summary>
    static GameObject Obj(string _path)
    {
        return EngineLoop.AllObjects().First(_o => PathOf(_o.transform) == _path);
    }

    /// <summary>
    /// Reads the loaded game data, so after play.Restart it shows what was saved.
    /// </summary>
    static int Cash { get { return LocalDataMgr.I.m_GameData.m_Cash; } }

    [Fact]
    public void BootShowsSavedDataAndTheTutorialOnce()
    {
        // No TutorialData is written here, so this first boot shows the dock tutorial.
        using (Play play = new Play(() =>
        {
            Play.Save(LOCAL_DATA.GameData, new LocalDataMgr.GameData { m_Cash = 1234, m_CurrentPaletteNo = 2 });
            Play.Save(LOCAL_DATA.RankingData, new LocalDataMgr.RankingData { Highscore = 5678 });
        }))
        {
            Assert.Contains("scene: Scene_Dock", play.Boot);
            Assert.Contains("CashText: 1234", play.Boot);
            Assert.Contains("HighscoreText: 5678", play.Boot);
            Assert.StartsWith("InDock", SoundMgr.I.CurrentBgmSource.clip.name);
            Assert.Contains("DockFlow.Tutorial", Commands.States());

            play.Do("push UiTutoDock PushOk");
            Assert.Contains("DockFlow.Wait", Commands.States());

            // The OK push saved the tutorial as seen, so the second boot goes straight to Wait.
            play.Restart();
            Assert.Contains("DockFlow.Wait", Commands.States());
        }
    }

    [Fact]
    public void SticksFlyAndTurnTheShipInsideTheDock()
    {
        using (Play play = new Play(() => Data(0)))
        {
            Transform ship = PlayerControlerDock.I.GetPlayerTransf;
            // One second of the left stick straight down is expected to leave the ship between
            // -5.5 and -4.8 on y.
            play.Do("stick left 0 -1", "wait 1");
            Assert.InRange(ship.position.y, -5.5f, -4.8f);
            // The ship gets three seconds down and three seconds left, far more than the roughly
            // five units one second gave. The exact (-9, -9) therefore means it is held at the
            // dock's edge on both axes. The left stick is released before the check.
            play.Do("wait 2", "stick left -1 0", "wait 3", "stick right 1 0", "release left");
            Assert.Equal(new Vector3(-9f, -9f, 0f), ship.position);
            // The right stick only turns the body: (1, 0) gives 270 degrees about z, compared to
            // one decimal place.
            Assert.Equal(270f, Obj("PlayerShip/Body").transform.eulerAngles.z, 1);
        }
    }

    [Fact]
    public void UpgradeSensorShowsCostsAndBuysALevelThatIsKept()
    {
        using (Play play = new Play(() => Data(1500)))
        {
            // The ring object at (-7, 2) opens the ship upgrade panel with the cost of each row's
            // next level.
            string opened = play.Do(FlyTo(-7, 2));
            Assert.Contains("DockFlow.UpGrade", Commands.States());
            Assert.Contains("Setter_Ship/Remain/Cost: 1000", opened);
            Assert.Contains("Setter_Ship/Size/Cost: 500", opened);

            // Remain's first level costs 1000: 1500 - 1000 leaves 500, and its next level is then
            // shown at 2000. Size, at 500, is left unbought.
            string bought = play.Do("push UpgradeButton_Ship_Remain PushedUpgrade");
            Assert.Contains("CashText: 500", bought);
            Assert.Contains("Setter_Ship/Remain/Cost: 2000", bought);
            // The bought level lights the first pip white, while the Lv4 pip's image stays
            // disabled.
            Assert.Equal(Color.white, Obj("UpgradeCanvas/UpgradePanel/Setter_Ship/Remain/Level/Lv1").GetComponent<Image>().color);
            Assert.False(Obj("UpgradeCanvas/UpgradePanel/Setter_Ship/Remain/Level/Lv4").GetComponent<Image>().enabled);

            // The 0.4 s wait lets the panel finish closing before the state is read.
            play.Do("push UiUpgrade CloseAllUpgrade", "wait 0.4");
            Assert.Contains("DockFlow.Wait", Commands.States());

            play.Restart();
            Assert.Equal(500, Cash);
            // The key row Ship/Remain at element 0 now holds level 1 after a fresh boot.
            Assert.Equal(1, Lv(UPGRADE.Ship, WEAPON_TYPE.None, 0, UPGRADE_SHIP.Remain));
        }
    }

    [Fact]
    public void UnlockPanelShowsTheWeaponAndItsCostThenUnlocks()
    {
        using (Play play = new Play(() => Data(2000)))
        {
            // The ring object at (-4, -6) offers the laser, shown by name, description and unlock
            // cost.
            string panel = play.Do(FlyTo(-4, -6));
            Assert.Contains("UnlockText: Unlock \"The.Line\"", panel);
            Assert.Contains("DetailText: A laser beam", panel);
            Assert.Contains("UnlockCostText: 1500", panel);

            // 2000 - 1500 = 500. The unlocked Laser setter then shows its next Rate cost, 3000.
            string unlocked = play.Do("push UiUpgrade PushUnlock", "wait 0.4");
            Assert.Contains("CashText: 500", unlocked);
            Assert.Contains("Setter_Laser/Rate/Cost: 3000", unlocked);

            play.Restart();
            Assert.Equal(500, Cash);
            // Level 1 on the weapon row is what marks the laser as unlocked.
            Assert.Equal(1, Lv(UPGRADE.Weapon, WEAPON_TYPE.Laser));
        }
    }

    // seed 1 draws Deadly Weapon: all weapons hit 125%
    [Fact]
    public void RandomSupportDrawnThroughTheAdIsAppliedToTheNextRun()
    {
        using (Play play = new Play(() => Data(0)))
        {
            play.Do(FlyTo(-6, 4));
            // In this stub the ad plays at once and rewards, so the drawn support is set and
            // announced within the 0.2 s wait.
            string drawn = play.Do("push UiRandomSupport PushWatch", "wait 0.2");
            Assert.Contains("[Ad] rewarded video played", drawn);
            Assert.Contains("ResultText: AttachedDeadly Weapon module to your ship!", drawn);
            Assert.Equal(RANDOM_SUPPORT.AddWeaponPower, GameArchive.I.CurrentSupport);

            // The stick opposite to FlyTo(-6, 4) brings the ship back to the centre. The next line
            // then holds the stick up for three seconds to leave for Scene_Main.
            play.Do("push UiRandomSupport ClosePanel", "wait 0.4", "stick left 6 -4", "wait 1.2", "release left");
            string run = play.Do("stick left 0 7", "wait 3");
            Assert.Contains("scene: Scene_Main", run);
            Assert.Contains("SupportText: +Deadly Weapon", run);
            // The support shows in the run's text, sets single-shot damage to 12 and is used up:
            // CurrentSupport is back to None once the run starts.
            Assert.Equal(12, MainManager.I.GetWeaponsDamage(WEAPON_TYPE.SingleShot));
            Assert.Equal(RANDOM_SUPPORT.None, GameArchive.I.CurrentSupport);
        }
    }

    // seed 19: the rare draw, a ship above the unlock level
    [Fact]
    public void GaragePaysForAShipWhoseLayoutTheNextRunFits()
    {
        // Cash 1000 and ship unlock level 3, with seed 19. The garage at (-5, 5) is flown to with
        // plain stick lines.
        using (Play play = new Play(() => Data(1000, 3), 19))
        {
            string paid = play.Do("stick left -5 5", "wait 2", "release left");
            // The draw costs 150: 1000 - 150 = 850, already saved, as the direct Cash check shows.
            Assert.Contains("CashText: 850", paid);
            Assert.Contains("Got the Rare Ship locked!!", paid);
            SHIP_TYPE type = GameArchive.I.CurrentShipType;
            // A type number above 3 is above the unlock level given in Data, the rare case the
            // message names.
            Assert.True((int)type > 3);
            Assert.Contains("ShipNameText: " + CommonDefine.GetShipTypeName(type), paid);
            Assert.Equal(850, Cash);

            int[,] layout = CommonDefine.GetWeaponArray(type);
            // One fewer than the non-zero cells of the drawn ship's weapon layout. The run's
            // Weapons object is expected to hold that many WeaponData.
            int parts = layout.Cast<int>().Count(_w => _w != 0) - 1;
            // Back to the centre the way it came, then up to the exit into Scene_Main.
            play.Do("stick left 5 -5", "wait 2", "release left", "stick left 0 7", "wait 3");
            Assert.Equal("Scene_Main", EngineLoop.CurrentScene);
            Assert.Equal(parts, Obj("Player/Ship/Weapons").GetComponentsInChildren<WeaponData>().Length);
        }
    }

    [Fact]
    public void GiftPaysCashThroughTheAdOnce()
    {
        using (Play play = new Play(() => Data(100, 1, true)))
        {
            // The saved gift flag makes the boot show the 3000 cash gift.
            Assert.Contains("GiftCashText: x3000", play.Boot);
            // Reaching the gift plays the ad and pays at once: 100 + 3000 = 3100, and the flow
            // goes back to Wait.
            string got = play.Do(FlyTo(-4, 6));
            Assert.Contains("[Ad] rewarded video played", got);
            Assert.Contains("CashText: 3100", got);
            Assert.Contains("LogText: +3000 Cash!", got);
            Assert.Contains("DockFlow.Wait", Commands.States());

            play.Restart();
            Assert.Equal(3100, Cash);
            // After a reboot the flag is cleared, one gift is counted and the gift text is gone.
            Assert.False(LocalDataMgr.I.m_GameData.m_HaveGift);
            Assert.Equal(1, LocalDataMgr.I.m_GameData.m_CountGift);
            Assert.DoesNotContain("GiftCashText", play.Boot);
        }
    }

    [Fact]
    public void SettingsAreSavedOrCancelledAndKept()
    {
        using (Play play = new Play(() => Data(0)))
        {
            // RcvSetting opens the settings in their Wait state, with the frame rate shown as 60.
            string open = play.Do("push DockFlow RcvSetting", "wait 0.4");
            Assert.Contains("SettingUI.Wait", Commands.States());
            Assert.Contains("FpsButton/Text: FPS : 60", open);
            // Slider values 0.3 and 0.4 are later read back as the volumes 30 and 40. One FPS push
            // goes from 60 to 30, and the effect push turns effects off.
            string changed = play.Do("slide BgmSlider 0.3", "slide SeSlider 0.4", "push SettingUI PushFpsButton",
                "push SettingUI ChangeEffectSetting", "push SettingUI OpenCredit", "wait 0.6");
            Assert.Contains("FPS : 30", changed);
            Assert.Contains("Effect : Off", changed);
            Assert.Contains("CreditPanel/Text: Credits", changed);
            Assert.Contains("SettingUI.Credit", Commands.States());
            play.Do("push SettingUI CloseCredit", "wait 0.6", "push SettingUI SaveSettingData", "wait 0.4");
            Assert.Contains("DockFlow.Wait", Commands.States());

            // The BGM slider is moved to 1 and then cancelled, so the volume stays at the saved
            // 30.
            play.Do("push DockFlow RcvSetting", "wait 0.4", "slide BgmSlider 1", "push SettingUI CancelSetting", "wait 0.4");
            Assert.Equal(30, SoundMgr.I.m_BgmUserVol);

            // Switching the language and saving reloads the dock within the 2 s wait. The voyage
            // lock text then comes back in Japanese.
            string reload = play.Do("push DockFlow RcvSetting", "wait 0.4", "push SettingUI PushedLanguageButton",
                "push SettingUI PushQuality", "push SettingUI SaveSettingData", "wait 2");
            Assert.Contains("VoyageDoor/LockText: Unlock: 10の惑星で生き残る", reload);

            play.Restart();
            Assert.Equal(30, SoundMgr.I.m_BgmUserVol);
            Assert.Equal(40, SoundMgr.I.m_SeUserVol);
            Assert.Equal(FRAMERATE.FPS_30, GameArchive.I.CurrentTargetFps);
            Assert.False(GameArchive.I.VisibleEffect);
            Assert.True(GameArchive.I.RegionIsJapan());
            Assert.Equal(QUALITY_LEVEL.LEVEL_LOW, GameArchive.I.CurrentQuality);
        }
    }

    [Fact]
    public void RankingAndAchievementButtonsShowTheServiceOnlyInTheDock()
    {
        using (Play play = new Play(() => Data(0)))
        {
            Assert.Contains("[Ranking] leaderboards:", play.Do("push DockFlow PushRanking"));
            Assert.Contains("[Ranking] achievements:", play.Do("push DockFlow PushAchievement"));
            // With the settings open, the ranking and achievement pushes are expected to print
            // nothing.
            play.Do("push DockFlow RcvSetting");
            Assert.DoesNotContain("[Ranking]", play.Do("push DockFlow PushRanking", "push DockFlow PushAchievement"));
        }
    }

    [Fact]
    public void DockDebugAddsMoneyAndDeletesAllData()
    {
        using (Play play = new Play(() =>
        {
            Data(50);
            // Keys follow Upgrade_{type}_{weapon}_{element}_{ship}_{bomb}. This one is the row
            // Lv(UPGRADE.Ship, WEAPON_TYPE.None, 0, UPGRADE_SHIP.Remain) reads, set to 2 so the
            // delete can be seen to clear it.
            PlayerPrefs.SetInt("Upgrade_Ship_None_0_Remain_None", 2);
        }))
        {
            // The debug panel must be opened first. The add then gives 50 + 100000 = 100050.
            string added = play.Do("push UiDockDebug SwitchDebugPanel", "push UiDockDebug DebugAddMoney");
            Assert.Contains("CashText: 100050", added);

            // Deleting passes through Scene_GameStart and ends back in Scene_Dock. The tutorial
            // shows again because the tutorial record went too.
            string deleted = play.Do("push UiDockDebug DebugDeleteData", "wait 1");
            Assert.Contains("scene: Scene_GameStart", deleted);
            Assert.Equal("Scene_Dock", EngineLoop.CurrentScene);
            Assert.Contains("DockFlow.Tutorial", Commands.States());

            play.Restart();
            Assert.Equal(0, Cash);
            Assert.Equal(0, Lv(UPGRADE.Ship, WEAPON_TYPE.None, 0, UPGRADE_SHIP.Remain));
        }
    }

    [Fact]
    public void WarpHolesAndDoorsLeaveByDifficultyOnceUnlocked()
    {
        // Ten planets survived: the hole at (2, 7) asks for 15 and stays shut, while the voyage
        // door at (4, 6), which needs 10, is open.
        using (Play play = new Play(() => Data(0, 1, false, 10)))
        {
            Assert.Contains("LockText: Unlock: | Survive 15 Planets", play.Boot);
            Assert.Contains("VoyageDoor/UnlockText: Voyage", play.Boot);
            play.Do("stick left 2 7", "wait 2.5");
            Assert.Equal("Scene_Dock", EngineLoop.CurrentScene);

            play.Restart();
            play.Do("stick left 4 6", "wait 3");
            Assert.Equal("Scene_Main", EngineLoop.CurrentScene);
            Assert.True(GameArchive.I.IsModeVoyage);
            Assert.Equal(DIFFICULTY.StarFighter, GameArchive.I.CurrentDifficulty);

            play.Restart();
            // The hole at (-2, 7) needs no unlock and starts a normal run at SpaceTrucker.
            play.Do("stick left -2 7", "wait 3");
            Assert.Equal("Scene_Main", EngineLoop.CurrentScene);
            Assert.False(GameArchive.I.IsModeVoyage);
            Assert.Equal(DIFFICULTY.SpaceTrucker, GameArchive.I.CurrentDifficulty);
        }
        // With nine planets the voyage door is locked and the ship stays in the dock.
        using (Play play = new Play(() => Data(0, 1, false, 9)))
        {
            Assert.Contains("VoyageDoor/LockText: Unlock: Survive 10 Planets", play.Boot);
            play.Do("stick left 4 6", "wait 2.5");
            Assert.Equal("Scene_Dock", EngineLoop.CurrentScene);
        }
        // With fifteen planets the hole at (2, 7) opens a run at GaracticAce.
        using (Play play = new Play(() => Data(0, 1, false, 15)))
        {
            play.Do("stick left 2 7", "wait 3");
            Assert.Equal("Scene_Main", EngineLoop.CurrentScene);
            Assert.Equal(DIFFICULTY.GaracticAce, GameArchive.I.CurrentDifficulty);
        }
    }

    // rules: RcvUpGrade refuses when too poor and at the max level
    [Fact]
    public void UpgradeRefusedWhenTooPoorOrAtMax()
    {
        using (Play play = new Play(() =>
        {
            Data(1000);
            // The Drone row for element 2 starts at level 3, which the panel shows as Max Lv.
            PlayerPrefs.SetInt("Upgrade_Drone_None_2_None_None", 3);
        }))
        {
            string opened = play.Do(FlyTo(-7, -2));
            Assert.Contains("Setter_Drone/Type/Cost: 800", opened);
            Assert.Contains("Setter_Drone/Power/Cost: 400", opened);
            Assert.Contains("Setter_Drone/Buttons/Cost: Max Lv", opened);

            // Buttons is refused at its max. Type is bought for 800, leaving 1000 - 800 = 200. The
            // second Type push is refused, since cash stays 200, the level stays 1 and one
            // purchase is counted.
            string pushed = play.Do("push UpgradeButton_Drone_Buttons PushedUpgrade", "push UpgradeButton_Drone_Type PushedUpgrade",
                "push UpgradeButton_Drone_Type PushedUpgrade");
            Assert.DoesNotContain("error", pushed);
            Assert.Equal(200, Cash);
            Assert.Equal(1, Lv(UPGRADE.Drone, WEAPON_TYPE.None, 0));
            Assert.Equal(3, Lv(UPGRADE.Drone, WEAPON_TYPE.None, 2));
            Assert.Equal(1, LocalDataMgr.I.m_GameData.m_UpgradeNum);
        }
    }

    // rules: GetLostCash stays within 0 and CASH_MAX
    [Fact]
    public void CashIsKeptWithinZeroAndTheMax()
    {
        using (Play play = new Play(() => Data(950000)))
        {
            // 950000 plus the 100000 the debug add gives is expected to be held at CASH_MAX.
            Assert.Contains("CashText: " + CommonDefine.CASH_MAX, play.Do("push UiDockDebug DebugAddMoney"));
            play.Restart();
            Assert.Equal(CommonDefine.CASH_MAX, Cash);

            // Going from CASH_MAX by -(CASH_MAX + 1) would reach -1; the saved cash is expected to
            // be kept at 0.
            GameArchive.I.GetLostCash(-CommonDefine.CASH_MAX - 1);
            play.Restart();
            Assert.Equal(0, Cash);
        }
    }

    // rules: the gift clock (ResetGameTimer) pays a gift at NEED_GIFT_TIME of play, kept over boots
    [Fact]
    public void GiftClockGivesAGiftOnlyAtTheNeededPlayTime()
    {
        using (Play play = new Play(() => Data(0)))
        {
            // One second short of NEED_GIFT_TIME gives no gift after a reboot.
            GameArchive.I.m_GamingTimer = CommonDefine.NEED_GIFT_TIME - 1;
            GameArchive.I.ResetGameTimer();
            play.Restart();
            Assert.False(LocalDataMgr.I.m_GameData.m_HaveGift);
            Assert.DoesNotContain("GiftCashText", play.Boot);

            // One more second makes (NEED_GIFT_TIME - 1) + 1, which reaches the needed time. The
            // gift is granted and the saved GiftTimer restarts at 0.
            GameArchive.I.m_GamingTimer = 1;
            GameArchive.I.ResetGameTimer();
            Assert.Equal(0f, PlayerPrefs.GetFloat("GiftTimer", -1f));
            play.Restart();
            Assert.True(LocalDataMgr.I.m_GameData.m_HaveGift);
            Assert.Contains("GiftCashText: x3000", play.Boot);
        }
    }

    // rules: a key without a master row has no level to buy; its setter row is hidden
    [Fact]
    public void MissingMasterRowsAreHidden()
    {
        // The Engine weapon has no master row for element 2 (max level 0) and no weapon
        // parameters.
        Assert.Equal(0, UpgradeMaster.I.GetMaxLv(UPGRADE.Weapon, WEAPON_TYPE.Engine, 2, UPGRADE_SHIP.None, UPGRADE_BOMB.None));
        Assert.Null(MasterData.I.GetWeaponParam(WEAPON_TYPE.Engine));
        using (Play play = new Play(() =>
        {
            Data(0);
            PlayerPrefs.SetInt("Upgrade_Weapon_Engine_0_None_None", 1);
        }))
        {
            // Only the Speed row, costing 300, is shown; the FireRate row without a master row is
            // kept inactive.
            string opened = play.Do(FlyTo(-5, -5));
            Assert.Contains("Setter_Engine/Speed/Cost: 300", opened);
            Assert.DoesNotContain("Setter_Engine/FireRate", opened);
            Assert.False(Obj("UpgradeCanvas/UpgradePanel/Setter_Engine/FireRate").activeSelf);
        }
    }

    // rules: an unrewarded video pays nothing and says so
    [Fact]
    public void UnrewardedVideoGivesNoGiftAndNoSupport()
    {
        // The static flag is set before the boot and cleared in finally, so later tests get
        // rewarded videos even when an assertion here fails.
        AdMobReward.EndWithoutReward = true;
        try
        {
            using (Play play = new Play(() => Data(100, 1, true)))
            {
                // The unrewarded video keeps the cash at 100 and the gift flag set, and returns
                // the flow to Wait.
                string gift = play.Do(FlyTo(-4, 6));
                Assert.Contains("Could not receive the rewards.", gift);
                Assert.Equal(100, Cash);
                Assert.True(LocalDataMgr.I.m_GameData.m_HaveGift);
                Assert.Contains("DockFlow.Wait", Commands.States());

                // The opposite stick of FlyTo(-4, 6) brings the ship back to the centre before it
                // flies to the support object.
                play.Do("stick left 4 -6", "wait 1.2", "release left");
                play.Do(FlyTo(-6, 4));
                string support = play.Do("push UiRandomSupport PushWatch", "wait 0.2");
                Assert.Contains("Could not receive the rewards.", support);
                Assert.Equal(RANDOM_SUPPORT.None, GameArchive.I.CurrentSupport);
                // No support is drawn, and the panel stays open in its Wait state.
                Assert.Contains("UiRandomSupport.Wait", Commands.States());
            }
        }
        finally
        {
            AdMobReward.EndWithoutReward = false;
        }
    }
}
