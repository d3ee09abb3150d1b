/*
 * Points a particle range indicator at a target transform. SetSensor stores the target and colour
 * and can narrow the emission arc; Update then turns this object toward the target each frame,
 * doing nothing until SetSensor has run.
 */
using UnityEngine;

public class WeaponSensorEffect : MonoBehaviour
{
    private Transform m_Transf;
    [SerializeField]
    private Transform m_TargetTransf;

    [SerializeField]
    private ParticleSystem    m_Effect;

    private float   m_BaseParticleAngle = 90;

    public void SetSensor(Transform _target, Color _effectColor, float _offset = 0)
    {
        m_Transf = transform;

        m_TargetTransf = _target;
        m_Effect.startColor = _effectColor;

        if(_offset != 0)
        {
            ParticleSystem.ShapeModule effectShape = m_Effect.shape;
            effectShape.arc = _offset;
            // Centres the arc on 90 degrees, e.g. an offset of 60 spans 60 to 120.
            effectShape.rotation = new Vector3(0, 0, m_BaseParticleAngle - _offset / 2f);
        }
    }

    void Update()
    {
        if(m_TargetTransf && m_Transf)
        {
            Vector2 diff = m_TargetTransf.position - m_Transf.position;
            // Subtracting 90 aligns local +Y, not +X, with the target.
            float rotZ = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg - 90;

            m_Transf.localRotation = Quaternion.AngleAxis(rotZ, Vector3.forward);
        }
    }
}
