/// <summary>
/// Language setting; GameArchive defaults to JAPANESE when the system language is Japanese.
/// </summary>
public enum REGION
{
    JAPANESE,
    ENGLISH,
}
