/*
 * Each frame drives the body toward the follow transform with a velocity of ten times the gap.
 */
using UnityEngine;

public class SpikeBaseRigid : MonoBehaviour 
{
    [SerializeField]
    private Rigidbody2D m_Rigid;

    [SerializeField]
    private Transform m_FollowTrans;

    void Update() 
    {
        var vec = (Vector2)m_FollowTrans.position - m_Rigid.position;
        m_Rigid.velocity  = vec * 10f;
    }
}
