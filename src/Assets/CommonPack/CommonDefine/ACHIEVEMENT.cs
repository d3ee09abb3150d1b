/// <summary>
/// Achievement ids, numbered from zero in the listed order.
/// </summary>
public enum ACHIEVEMENT
{
    SurviveScore500000,
    SurviveScore1000000,
    SurviveScore2000000,
    SurvivePlanet15,
    SurvivePlanet20,
    SurvivePlanet25,
    VoyageScore300000,
    VoyageScore500000,
    Rescue100Human,
    Hunt25BigWarship,
    ModifyWeapon100time,
}
