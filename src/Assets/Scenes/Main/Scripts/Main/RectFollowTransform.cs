/*
 * Places this object at its target plus m_Offset each LateUpdate; SetTarget shows it, and it hides
 * itself once the target is destroyed, staying hidden until SetTarget is called again.
 */
using UnityEngine;

public class RectFollowTransform : MonoBehaviour
{
    [SerializeField]
    private Vector3 m_Offset;

    private Transform m_Target;

    public void SetTarget(Transform _target)
    {
        m_Target = _target;
        gameObject.SetActive(true);
    }

    void LateUpdate()
    {
        //  ターゲットが消えたら非表示
        if (!m_Target)
        {
            gameObject.SetActive(false);
            return;
        }

        transform.position = m_Target.position + m_Offset;
    }
}
