/// <summary>
/// Quality setting; GameArchive uses 1920×1080 for LEVEL_HIGH and 1280×720 for LEVEL_LOW.
/// </summary>
public enum QUALITY_LEVEL
{
    LEVEL_LOW,
    LEVEL_HIGH,
}
