/// <summary>
/// Sortie mode; Voyage lifts PlayerControler's stage bounds and is read through
/// GameArchive.IsModeVoyage.
/// </summary>
public enum MODE
{
    Main,
    Voyage,
}
