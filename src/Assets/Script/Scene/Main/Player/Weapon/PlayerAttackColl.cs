/*
 * Deals this weapon type's damage to the enemy owning an EnemyWeak collider it touches and, on a
 * BulletMissile, sends that bullet back to the pool unless it passes through.
 */
using UnityEngine;

public class PlayerAttackColl : MonoBehaviour
{
    [SerializeField]
    private WEAPON_TYPE m_WeaponType;

    //  弾の場合だけ
    private BulletMissile m_Bullet;

    void Awake()
    {
        m_Bullet = GetComponent<BulletMissile>();
    }

    void OnTriggerEnter2D(Collider2D _coll)
    {
        if (!_coll.CompareTag("EnemyWeak")) return;

        GetEnemyParamAndDamage(_coll);

        if (!m_Bullet) return;

        //  貫通弾はプールに戻さない
        if (m_WeaponType == WEAPON_TYPE.Penetrate) return;
        // Random.Range(0, 100) gives 0 to 99, so a rate of 30 lets 30 hits in 100 pass through.
        if (m_WeaponType == WEAPON_TYPE.SingleShot && MainManager.I.m_SinglePenetrate
            && Random.Range(0, 100) < CommonDefine.SINGLE_PENETRATE_RATE) return;

        m_Bullet.gameObject.SetActive(false);
    }

    public void GetEnemyParamAndDamage(Collider2D _coll)
    {
        EnemyCommonParam _param = _coll.GetComponentInParent<EnemyCommonParam>();
        if (_param)
        {
            SendDamage(_param);
        }
    }

    public void SendDamage(EnemyCommonParam _param)
    {
        _param.Damage(MainManager.I.GetWeaponsDamage(m_WeaponType));
    }
}
