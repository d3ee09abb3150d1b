/// <summary>
/// Three difficulty levels; Easy, Normal and Casual are aliases equal to SpaceTrucker, so all four
/// share the value 0.
/// </summary>
public enum DIFFICULTY
{
    SpaceTrucker,
    StarFighter,
    GaracticAce,
    Easy = SpaceTrucker,
    Normal = SpaceTrucker,
    Casual = SpaceTrucker,
}
