/// <summary>
/// Effect kinds; EffectMgr indexes its prefab array by these values, so order matters.
/// </summary>
public enum MAIN_EFFECT
{
    EnemySpawn,
    HitDamageWeapon,
    PlayerMiss,
    PlayerDeath,
    ResurrectComeBack,
}
