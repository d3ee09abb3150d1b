/// <summary>
/// Ship upgrade kind; its name is part of every GameArchive upgrade key.
/// </summary>
public enum UPGRADE_SHIP
{
    None,
    Remain,
    WeaponScaner,
    Size,
}
