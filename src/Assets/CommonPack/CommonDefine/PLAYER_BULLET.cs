/// <summary>
/// Player bullet kinds, with None at 0 as the default value.
/// </summary>
public enum PLAYER_BULLET
{
    None,
    SingleShot,
    DubbleShot,
    Penetrate,
    Way3,
    Missile,
    BouncyShot,
    Bomb,
}
