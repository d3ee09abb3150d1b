/*
 * Forwards any 2D trigger entry to the dock flow with this sensor's configured upgrade and weapon
 * type.
 */
using UnityEngine;

public class DockObjSensor : MonoBehaviour
{
    [SerializeField]
    UPGRADE m_Upgrade;

    [SerializeField]
    WEAPON_TYPE m_WeaponType;

    private void OnTriggerEnter2D(Collider2D _coll)
    {
        DockFlow.I.RcvDockObjSensor(m_Upgrade, m_WeaponType);
    }
}
