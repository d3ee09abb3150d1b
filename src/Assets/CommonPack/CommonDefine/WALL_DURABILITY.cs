/// <summary>
/// Wall durability grades from Soft to MostHard, numbered 0 to 2.
/// </summary>
public enum WALL_DURABILITY
{
    Soft,
    Middle,
    MostHard,
}
