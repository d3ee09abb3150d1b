/*
 * Fires one bullet of the configured type from this transform's position and rotation at a fixed
 * interval. It fires only while MainFlow reports gaming, and plays the weapon's shot sound with
 * each bullet.
 */
using UnityEngine;

public class ShotBullet : MonoBehaviour 
{
    private Transform  m_Transf;
    private float m_Timer;

    [SerializeField]
    private WEAPON_TYPE  m_WeaponType;

    [SerializeField]
    private float m_Interval    = 0.3f;
    [SerializeField]            
    private PLAYER_BULLET  m_BulletType    = PLAYER_BULLET.SingleShot;

    void Start ()
    {
        m_Transf = transform;

        float param = 1f;
        switch(m_WeaponType)
        {
            case WEAPON_TYPE.SingleShot:
            case WEAPON_TYPE.DubbleShot:
            case WEAPON_TYPE.Penetrate:
                param = MainManager.I.GetValue02(m_WeaponType);
                break;
        } 

        // Only the three listed weapon types scale the interval; the rest keep param 1. For
        // example, 0.3 with a GetValue02 of 1.5 becomes 0.2.
        m_Interval /= param;
        // The timer starts past the interval, so the first gaming frame normally fires at once.
        m_Timer = m_Interval + Random.Range( 0f, 0.5f );
    }

    void Update ()
    {
        if(!MainFlow.I.IsGaming)    return;

        // The timer advances by world speed rather than deltaTime, so m_Interval is measured in
        // those units.
        m_Timer += SelnobexTime.GetWorldSpeed();

        if(m_Timer > m_Interval)
        {
            m_Timer = 0f;
            MainManager.I.ShotBullet( m_BulletType, m_Transf.position, m_Transf.rotation );
            MainManager.I.PlayShotSound(m_WeaponType);
        }
    }
}
