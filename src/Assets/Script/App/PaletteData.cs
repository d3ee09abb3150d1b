/*
 * One palette's ground, player and enemy colors, serializable for Unity.
 */
using System;
using UnityEngine;

[Serializable]
public class PaletteData
{
    public Color m_GroundColor;
    public Color m_PlayerColor;
    public Color m_EnemyColor;
}
