/*
 * Moves and turns the player in the dock from input pushed in through RcvMove, RcvMoveRelease and
 * RcvRotate. LateUpdate applies the stored values each frame, but only while the dock flow is in
 * Wait.
 */
using UnityEngine;

public class PlayerControlerDock : MonoBehaviour
{
    Vector2 m_MoveVect = Vector2.zero;
    float m_RoteZ = 0;

    [SerializeField]
    Transform m_PlayerMoveTransf = null;

    [SerializeField]
    Transform m_PlayerRotateTransf = null;

    [SerializeField]
    float m_MoveSpeed = 5;


    [SerializeField]
    Transform m_MinPos = null;

    [SerializeField]
    Transform m_MaxPos = null;


    [SerializeField]
    bool m_NoEditorMode = false;

    public static PlayerControlerDock I { get; private set; }

    private void Awake()
    {
        if (I != null)
        {
            Destroy(this.gameObject);
            return;
        }

        I = this;
    }


    // Start is called before the first frame update
    void Start()
    {

    }




    // Update is called once per frame
    void Update()
    {

    }

    private void LateUpdate()
    {
        if (!DockFlow.I.IsCurrentState(DockFlow.State.Wait))
        {
            return;
        }

     
        float _moveSpeed = m_MoveSpeed;

        // Each frame the step is the input times m_MoveSpeed times SelnobexTime.GetWorldSpeed(),
        // applied in the object's local space.
        m_PlayerMoveTransf.Translate(m_MoveVect.x * _moveSpeed * SelnobexTime.GetWorldSpeed(), m_MoveVect.y * _moveSpeed * SelnobexTime.GetWorldSpeed(), 0);


        m_PlayerRotateTransf.rotation = Quaternion.Euler(0, 0, m_RoteZ);

        // The position is clamped to the box spanned by m_MinPos and m_MaxPos, so those must sit
        // at the lower-left and upper-right corners.
        Vector2 _pos = m_PlayerMoveTransf.position;
        _pos.x = Mathf.Clamp(m_PlayerMoveTransf.position.x, m_MinPos.position.x, m_MaxPos.position.x);
        _pos.y = Mathf.Clamp(m_PlayerMoveTransf.position.y, m_MinPos.position.y, m_MaxPos.position.y);

        m_PlayerMoveTransf.position = _pos;
    }

    public Transform GetPlayerTransf
    {
        get
        {
            return m_PlayerMoveTransf;
        }
    }



    public void RcvMove(float _x, float _y)
    {
        m_MoveVect = new Vector2(_x, _y);
    }

    public void RcvMoveRelease()
    {
        m_MoveVect = Vector2.zero;
    }

    public void RcvRotate(float _x, float _y)
    {
        float _radian = Mathf.Atan2(_y, _x);

        // Subtracting 90 makes input pointing up give rotation 0; input (1, 0) gives 0 - 90 = -90
        // degrees.
        m_RoteZ = (_radian * Mathf.Rad2Deg) - 90;
    }
}
