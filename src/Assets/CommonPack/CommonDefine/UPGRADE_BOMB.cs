/// <summary>
/// Bomb upgrade kind; its name is part of every GameArchive upgrade key.
/// </summary>
public enum UPGRADE_BOMB
{
    None,
    Num,
    Range,
    Time,
}
