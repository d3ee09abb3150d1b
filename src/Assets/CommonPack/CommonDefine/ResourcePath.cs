/// <summary>
/// Gives the Resources folder prefix for a kind; every kind except BgmClip and EnvClip gets the
/// drone icon folder.
/// </summary>
public static class ResourcePath
{
	public enum RESOURCE_TYPE
	{
		BgmClip,
		EnvClip,
		IconDrone,
	}

	public static string GetPath( RESOURCE_TYPE _type )
	{
		switch ( _type )
		{
		case RESOURCE_TYPE.BgmClip:
			return "Sound/Bgm/";
		case RESOURCE_TYPE.EnvClip:
			return "Sound/Env/";
		default:
			return "Icon/Drone/";
		}
	}
}
