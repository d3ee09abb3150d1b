/// <summary>
/// Weapon kinds; the GameStart builder loads one sprite per name in this order, so m_WeaponSprite's
/// index equals the value.
/// </summary>
public enum WEAPON_TYPE
{
    None,
    SingleShot,
    Engine,
    Laser,
    DubbleShot,
    Penetrate,
    ShotGun,
    Way3,
    Spike,
    Bomb,
    Missile,
    BouncyShot,
    Armor,
}
