/*
 * Serializable per-bullet-type record pairing a PLAYER_BULLET with its prefab, plus fields for
 * pooled instances, their transforms and counts.
 */
using System;
using UnityEngine;

//===============================================================================
// 武器用のデータ
[Serializable]
public class BulletData
{
    public PLAYER_BULLET m_BulletType;
    public GameObject m_Prefab;

    // プール用の配列オブジェクト
    public GameObject[] m_BulletPool;

    // 座標オブジェクト
    public Transform[] m_BulletTransform;

    // 格納数
    public int m_PoolNum;

    // 総数
    public int m_Count;
}
