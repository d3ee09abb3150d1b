/*
 * Damage and move speed for one weapon type, filled in by MasterData.
 */
using System;

[Serializable]
public class WeaponParam
{
    public int Damage;
    public float MoveSpeed;
}
