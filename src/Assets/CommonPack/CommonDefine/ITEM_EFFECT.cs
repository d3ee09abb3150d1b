/// <summary>
/// Item effect kinds, AddBomb being 0 and the rest counting up in order.
/// </summary>
public enum ITEM_EFFECT
{
    AddBomb,
    AddCash,
    AddScore,
    Repair,
    SpawnWeapon,
    WeaponSlot,
    AddDrone,
}
