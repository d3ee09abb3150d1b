/*
 * Generic wrapper that loads a Resources asset of type T from a path.
 */
using UnityEngine;

public static class LoadResource
{
	public static T LoadAt<T>( string _path ) where T : Object
	{
		return Resources.Load<T> ( _path );
	}
}
