/*
 * Fires three bullets at once on a fixed interval while the game runs: two at plus and minus 45
 * degrees from this transform's facing and one straight behind it. The interval is divided by
 * GetValue02, and the timer advances by world speed. The timer starts past the interval, so the
 * first volley comes almost at once.
 */
using UnityEngine;

public class WeaponWay3 : MonoBehaviour 
{
    private Transform  m_Transf;
    private float m_Timer;

    [SerializeField]
    private float m_Interval    = 0.3f;
    [SerializeField]            
    private PLAYER_BULLET  m_BulletType    = PLAYER_BULLET.SingleShot;

    private Quaternion[] _shotVect = new Quaternion[3];

    void Start ()
    {
        float param = MainManager.I.GetValue02(WEAPON_TYPE.Way3); 
        m_Interval /= param;

        m_Transf = transform;
        m_Timer = m_Interval + Random.Range( 0f, 0.5f );
    }

    void Update ()
    {
        if(!MainFlow.I.IsGaming)    return;

        m_Timer += SelnobexTime.GetWorldSpeed();

        if(m_Timer > m_Interval)
        {
            m_Timer = 0f;

            float currentAngle = m_Transf.rotation.eulerAngles.z;
            // With a facing of 30 degrees, the shots go out at 75, -15 and 210 degrees.
            _shotVect[0] = Quaternion.Euler( 0f, 0f, currentAngle + 45f);
            _shotVect[1] = Quaternion.Euler(0f, 0f, currentAngle - 45f);
            _shotVect[2] = Quaternion.Euler(0f, 0f, currentAngle + 180f);
            
            MainManager.I.ShotBullet( m_BulletType, m_Transf.position, _shotVect[0]);
            MainManager.I.ShotBullet( m_BulletType, m_Transf.position, _shotVect[1]);
            MainManager.I.ShotBullet( m_BulletType, m_Transf.position, _shotVect[2]);
            MainManager.I.PlayShotSound(WEAPON_TYPE.Way3);

        }
    }
}
