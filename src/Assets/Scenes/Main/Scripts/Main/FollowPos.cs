/*
 * Each LateUpdate copies the target's x and y onto this object while m_IsFollow is set, keeping
 * this object's own z.
 */
using UnityEngine;

public class FollowPos : MonoBehaviour
{
    public bool m_IsFollow = true;

    [SerializeField]
    private Transform m_Target;

    void LateUpdate()
    {
        if (!m_IsFollow) return;

        //  Zはそのまま
        Vector3 _pos = m_Target.position;
        _pos.z = transform.position.z;
        transform.position = _pos;
    }
}
