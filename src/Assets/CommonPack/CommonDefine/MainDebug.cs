/// <summary>
/// Debug options, AddRemain being 0 and the rest counting up in order.
/// </summary>
public enum MainDebug
{
    AddRemain,
    ManyWeapon,
    Score_x100,
    Money_x100,
}
