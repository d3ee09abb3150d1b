/*
 * Passes any EnemyWeak-tagged trigger contact's transform to the owning missile as its target.
 */
using UnityEngine;

public class MissileSensor : MonoBehaviour 
{
    [SerializeField]
    private BulletMissile m_Owner;

	void OnTriggerEnter2D(Collider2D _coll)
	{
		if(_coll.gameObject.CompareTag("EnemyWeak"))
		{
            m_Owner.RcvGetTarget(_coll.transform);
		}
    }
}
