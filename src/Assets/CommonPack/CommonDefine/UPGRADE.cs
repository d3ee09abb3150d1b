/// <summary>
/// Upgrade category, the first part of GameArchive's upgrade key after Upgrade_.
/// </summary>
public enum UPGRADE
{
    Weapon,
    Ship,
    Bomb,
    Drone,
}
