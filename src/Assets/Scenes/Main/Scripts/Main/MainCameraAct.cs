/*
 * Tilts the camera every LateUpdate toward a rotation computed from a target's position, scaled by
 * a rate and smoothed by Slerp using the game's world speed. In voyage mode the tilt follows the
 * vector from the player to a voyage target; otherwise it follows the target's own position, which
 * is expected to sit at the origin.
 */
using UnityEngine;

public class MainCameraAct : MonoBehaviour
{
    [SerializeField]
    private Transform m_CameraTransf;
    //  ターゲットは定位置(0,0を想定)
    [SerializeField]
    private Transform m_TargetTransf;
    [SerializeField]
    private Transform m_TargetVoyageTransf;
    [SerializeField]
    private float m_Rate = 1f;

    [SerializeField]
    private float m_RateVoyage = 1f;

    private void LateUpdate()
    {
        if (GameArchive.I.IsModeVoyage)
        {
            //  航海モードはプレイヤー主体なのでターゲットに応じて見ている方角を変える
            Vector2 _targetVec = m_TargetVoyageTransf.position - MainBinder.I.m_PlayerTransf.position;
            // Swapping the components maps a sideways offset to a tilt around the y axis and a
            // vertical offset to a tilt around the x axis.
            Vector3 _vec = new Vector3(-_targetVec.y * m_RateVoyage, _targetVec.x * m_RateVoyage, 0);
            m_CameraTransf.rotation = Quaternion.Slerp(m_CameraTransf.rotation, Quaternion.Euler(_vec), 0.8f * SelnobexTime.GetWorldSpeed());
        }
        else
        {
            // 通常
            Vector3 _vec = new Vector3(m_TargetTransf.position.y * m_Rate, -m_TargetTransf.position.x * m_Rate, 0);
            // Slerp clamps its t to 1, so with a factor of 10 any world speed of 0.1 or more snaps
            // the camera straight to the target rotation in a single frame.
            m_CameraTransf.rotation = Quaternion.Slerp(m_CameraTransf.rotation, Quaternion.Euler(_vec), 10f * SelnobexTime.GetWorldSpeed());
        }
    }
}
