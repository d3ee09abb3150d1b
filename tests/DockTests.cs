using System.Linq;
using UnityEngine;
using Xunit;

public class DockTests
{
    [Fact]
    public void BootShowsSavedDataAndTheTutorialOnce()
    {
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

            play.Restart();
            Assert.Contains("DockFlow.Wait", Commands.States());
        }
    }
}
