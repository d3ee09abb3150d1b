/*
 * Serializable entry pairing a DRONE_TYPE value with its prefab GameObject.
 */
using System;
using UnityEngine;


//===============================================================================
// ドローン用のデータ
[Serializable]
public class DronePrefabData
{
    public DRONE_TYPE Type;
    public GameObject Prefab;
}
