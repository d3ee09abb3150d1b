/*
 * Serializable value-type record for one enemy group, held in StageData.m_EnemyGroups.
 */
using System;

[Serializable]
public struct EnemyGroupData
{
    public EnemyNo m_EnemyNo;
    public int m_EnemyNum;
    public ENEMY_SPAWN_AREA m_SpawnArea;
    public float m_Interval;
    public float m_StartTime;
    public bool m_WasStarted;
    public int m_Count;
}
