/*
 * Pooled homing bullet that turns toward a live target, flies along its local up axis and
 * deactivates itself when too far from the player.
 */
using UnityEngine;

public class BulletMissile : MonoBehaviour
{
    [SerializeField]
    private WEAPON_TYPE m_WeaponType;

    //  ターゲットに向かう旋回の速さ
    [SerializeField]
    private float m_RotateSpeed = 20f;

    private Transform m_Transf;
    private Transform m_Target;
    private float m_MoveSpeed;

    void Start()
    {
        m_Transf = transform;
        // Read once in Start, so a reused missile keeps its first speed.
        m_MoveSpeed = MainManager.I.GetWeaponsBulletMoveSpeed(m_WeaponType);
    }

    void OnEnable()
    {
        // Clearing on enable makes each reuse start without a target.
        m_Target = null;
    }

    void Update()
    {
        float _delta = SelnobexTime.GetWorldSpeed();

        if (m_Target && m_Target.gameObject.activeInHierarchy)
        {
            Vector2 _vec = m_Target.position - m_Transf.position;
            // Minus 90 because the missile flies along up: a target due right gives 0 − 90 = −90
            // degrees.
            float _angle = Mathf.Atan2(_vec.y, _vec.x) * Mathf.Rad2Deg - 90f;
            m_Transf.rotation = Quaternion.Slerp(m_Transf.rotation, Quaternion.Euler(0f, 0f, _angle), m_RotateSpeed * _delta);
        }

        m_Transf.position += m_Transf.up * m_MoveSpeed * _delta;

        //  プレイヤーから離れすぎたらプールに戻す
        if (Vector2.Distance(m_Transf.position, PlayerControler.I.GetPlayerTransf.position) > CommonDefine.BULLET_KILL_DISTANCE)
        {
            gameObject.SetActive(false);
        }
    }

    public void RcvGetTarget(Transform _target)
    {
        // A live, active target is kept; a new one is taken only when there is none.
        if (m_Target && m_Target.gameObject.activeInHierarchy) return;

        m_Target = _target;
    }
}
