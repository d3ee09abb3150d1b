/*
 * Serializable per-enemy entry holding its prefab, pool size, pooled-object list and a count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class EnemyData
{
    public GameObject m_EnemyPrefab;
    public int m_CanPoolNum;
    public List<GameObject> m_PoolObjs = new List<GameObject>();
    public int m_Count;
}
