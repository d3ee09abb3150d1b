/*
 * Holds one mounting slot's grid indices (SetIndex takes Y first) and toggles its mounting
 * collider.
 */
using UnityEngine;

public class WeaponSetter : MonoBehaviour
{
    [SerializeField]
    private Collider2D m_Coll;

	public int m_IndexX;
	public int m_IndexY;

	public void SetIndex(int _y, int _x)
	{
		m_IndexX = _x;
		m_IndexY = _y;
	}

    public void SetColl(bool _act)
    {
        m_Coll.enabled = _act;
    }
}
