/// <summary>
/// An enum with no named values; its default, 0, has no name.
/// </summary>
public enum EnvSoundType
{
}
