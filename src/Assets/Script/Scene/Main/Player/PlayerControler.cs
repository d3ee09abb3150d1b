/*
 * Scene singleton that stores stick input from the Rcv methods and applies it in LateUpdate:
 * movement on one transform, heading on another, then clamping to the stage bounds outside Voyage
 * mode.
 */
using UnityEngine;

public class PlayerControler : MonoBehaviour
{
    Vector2 m_MoveVect = Vector2.zero;
    Vector2 m_Velocity = Vector2.zero;
    float m_RoteZ = 0;

    [SerializeField]
    private Transform m_PlayerMoveTransf = null;

    [SerializeField]
    private Transform m_PlayerRotateTransf = null;

    [SerializeField]
    private float m_MoveSpeed = 5;

    public static PlayerControler I { get; private set; }

    private void Awake()
    {
        if (I != null)
        {
            Destroy(gameObject);
            return;
        }

        I = this;
    }

    private void LateUpdate()
    {
        if (!MainFlow.I.IsGaming)
        {
            // Zeroed so GetVelocity reports no motion while play is stopped.
            m_Velocity = Vector2.zero;
            return;
        }

        // Stick vector × m_MoveSpeed × MoveSpeedRate: a full stick right at speed 5 and rate 1
        // gives (5, 0).
        m_Velocity = m_MoveVect * m_MoveSpeed * MainManager.I.MoveSpeedRate;

        m_PlayerMoveTransf.Translate(m_Velocity.x * SelnobexTime.GetWorldSpeed(), m_Velocity.y * SelnobexTime.GetWorldSpeed(), 0);

        m_PlayerRotateTransf.rotation = Quaternion.Euler(0, 0, m_RoteZ);

        //  航海モードは果てがない
        if (GameArchive.I.IsModeVoyage)
        {
            return;
        }

        Vector2 _pos = m_PlayerMoveTransf.position;
        _pos.x = Mathf.Clamp(_pos.x, StageMgr.I.StageMinPos.x, StageMgr.I.StageMaxPos.x);
        _pos.y = Mathf.Clamp(_pos.y, StageMgr.I.StageMinPos.y, StageMgr.I.StageMaxPos.y);

        m_PlayerMoveTransf.position = _pos;
    }

    public Transform GetPlayerTransf
    {
        get
        {
            return m_PlayerMoveTransf;
        }
    }

    public Vector2 GetVelocity
    {
        get
        {
            return m_Velocity;
        }
    }

    public void RcvMove(float _x, float _y)
    {
        // TouchController sends components within a vector of length at most 1.
        m_MoveVect = new Vector2(_x, _y);
    }

    public void RcvMoveRelease()
    {
        m_MoveVect = Vector2.zero;
    }

    public void RcvRotate(float _x, float _y)
    {
        float _radian = Mathf.Atan2(_y, _x);

        // Minus 90 so the stick straight up, (0, 1), gives 0 degrees and right, (1, 0), gives −90.
        m_RoteZ = (_radian * Mathf.Rad2Deg) - 90;
    }
}
