/// <summary>
/// Voyage event kinds, Rescue being 0 and the rest counting up in order.
/// </summary>
public enum VOYAGE_EVENT
{
    Rescue,
    HuntBoss,
    Bounty,
    TreasureHunt,
}
