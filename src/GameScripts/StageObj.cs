/*
 * Sets this wall's hit points from its durability class scaled by the stage's enemy HP rate.
 */
using UnityEngine;

public class StageObj : MonoBehaviour
{
    public WALL_DURABILITY m_Durability;

    public int m_Hp = 300;

    void Start()
    {
        m_Hp = (int)(CommonDefine.GetWallDurability(m_Durability) * StageMgr.I.EnemyHpRate);
    }
}
