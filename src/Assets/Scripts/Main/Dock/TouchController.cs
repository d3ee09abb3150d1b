/*
 * Virtual stick: pointer down records the start, and each drag sends the offset divided by
 * m_Radius, capped at length 1, to the dock player if one exists or else to the main player;
 * pointer up ends movement.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TouchController : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    //  右スティックは回転、左スティックは移動
    [SerializeField]
    private bool m_IsRotate;

    //  スティックを最大に倒した時の距離
    [SerializeField]
    private float m_Radius = 100f;

    public bool m_CantTouch;

    private Vector2 m_StartPos;

    public void OnPointerDown(PointerEventData _eventData)
    {
        if (m_CantTouch) return;

        m_StartPos = _eventData.position;
    }

    public void OnDrag(PointerEventData _eventData)
    {
        if (m_CantTouch) return;

        // With radius 100, a 50-pixel drag right gives (0.5, 0) and a 300-pixel one is cut to (1,
        // 0); a zero offset is skipped so the heading does not jump.
        Vector2 _vec = (_eventData.position - m_StartPos) / m_Radius;
        if (_vec == Vector2.zero) return;
        if (_vec.magnitude > 1f)
        {
            _vec = _vec.normalized;
        }

        if (m_IsRotate)
        {
            if (PlayerControlerDock.I) PlayerControlerDock.I.RcvRotate(_vec.x, _vec.y);
            else PlayerControler.I.RcvRotate(_vec.x, _vec.y);
        }
        else
        {
            if (PlayerControlerDock.I) PlayerControlerDock.I.RcvMove(_vec.x, _vec.y);
            else PlayerControler.I.RcvMove(_vec.x, _vec.y);
        }
    }

    public void OnPointerUp(PointerEventData _eventData)
    {
        if (m_CantTouch) return;

        ReleaseTouch();
    }

    public void ReleaseTouch()
    {
        // The rotate stick keeps its last heading on release.
        if (m_IsRotate) return;

        if (PlayerControlerDock.I) PlayerControlerDock.I.RcvMoveRelease();
        else PlayerControler.I.RcvMoveRelease();
    }
}
