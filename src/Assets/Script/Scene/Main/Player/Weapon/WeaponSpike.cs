/*
 * Sizes a spike body by GetValue02 and manages its detached child. Start enlarges the body,
 * divides its mass by the same factor and reparents the child under a shared scene transform.
 * Enabling moves the child back to this position, and the child is destroyed together with this
 * object.
 */
using UnityEngine;
using DG.Tweening;

public class WeaponSpike : MonoBehaviour 
{
    [SerializeField]
    private GameObject m_SpikeChild;

    [SerializeField]
    private Rigidbody2D m_SpikeRigid;

    private Vector3 m_BaseSize = Vector3.zero;
    private float m_BaseMass;

    void Start()
    {
        if(m_BaseSize == Vector3.zero)
        {
            m_BaseSize = m_SpikeRigid.transform.localScale;
            m_BaseMass = m_SpikeRigid.mass;
        }

        float param = MainManager.I.GetValue02(WEAPON_TYPE.Spike);
        m_SpikeRigid.transform.localScale = m_BaseSize * param;
        m_SpikeRigid.mass = m_BaseMass / param;

        var joint = m_SpikeRigid.GetComponent<HingeJoint2D>();
        if(joint)
        {
            var anchor = joint.anchor;
            // The anchor is in the body's local space, so dividing by param keeps its world offset
            // fixed as the body grows.
            anchor.y /= param;
            joint.anchor = anchor;
        }

        m_SpikeChild.transform.parent = MainBinder.I.m_SpikeParentTranf;        
    }   

    void OnDisable()
    {
    }

    void OnEnable()
    {
        m_SpikeChild.transform.position = transform.position;
        m_SpikeChild.SetActive(true);        
    }

    void OnDestroy()
    {
        Destroy(m_SpikeChild);
    }
}
