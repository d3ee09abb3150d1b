/*
 * Serializable settings for one stage, including its enemy groups, its colours and a boss flag.
 */
using System;
using UnityEngine;

[Serializable]
public class StageData
{
    public EnemyGroupData[] m_EnemyGroups;
    public float Timer;
    public bool IsBossStage;
    public Color m_EnemyColor;
    public Color m_GroundColor;
    public Color m_PlayerColor;
    public float m_EnemyHpRate;
    public int m_PaletteNo;
}
