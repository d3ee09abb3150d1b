/// <summary>
/// Support bonuses; GameArchive.SetRandomSupport casts an int into this, None being 0.
/// </summary>
public enum RANDOM_SUPPORT
{
    None,
    AddRateCash,
    AddWeaponPower,
    AddNumWeapon,
    AddNumBomb,
    AddShipRemain,
    LongShield,
    Penetrate,
    SameWeapon,
    OverDrive,
    SuperDrone,
}
