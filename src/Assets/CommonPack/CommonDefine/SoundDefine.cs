/*
 * Builds sound resource paths by appending enum member names to resource folders, and supplies the
 * in-game track list taken from save data.
 */
using UnityEngine;
using System.Collections.Generic;

public static class SoundDefine
{
	public static string GetBgmPath( BgmType _type )
	{
		return ResourcePath.GetPath( ResourcePath.RESOURCE_TYPE.BgmClip ) + _type.ToString();
	}

	public static string GetEnvClipPath( EnvSoundType _type )
	{
		return ResourcePath.GetPath( ResourcePath.RESOURCE_TYPE.EnvClip ) + _type.ToString();
	}

	/// <summary>
	/// If the saved list has no entries, the 13 tracks InGame01 to InGame13 are added to that list
	/// before it is returned; a non-empty list is returned unchanged.
	/// </summary>
	public static List<int> GetSelectedBgms()
	{
		List<int> _list = LocalDataMgr.I.m_GameData.m_SelectedMusicList;
		if ( _list.Count <= 0 )
		{
			_list.Add ( (int)BgmType.InGame01 );
			_list.Add ( (int)BgmType.InGame02 );
			_list.Add ( (int)BgmType.InGame03 );
			_list.Add ( (int)BgmType.InGame04 );
			_list.Add ( (int)BgmType.InGame05 );
			_list.Add ( (int)BgmType.InGame06 );
			_list.Add ( (int)BgmType.InGame07 );
			_list.Add ( (int)BgmType.InGame08 );
			_list.Add ( (int)BgmType.InGame09 );
			_list.Add ( (int)BgmType.InGame10 );
			_list.Add ( (int)BgmType.InGame11 );
			_list.Add ( (int)BgmType.InGame12 );
			_list.Add ( (int)BgmType.InGame13 );
		}
		return _list;
	}

}
