/// <summary>
/// Picks a save block; LocalDataMgr uses each name as its PlayerPrefs key.
/// </summary>
public enum LOCAL_DATA
{
    GameData,
    TutorialData,
    RankingData,
}
