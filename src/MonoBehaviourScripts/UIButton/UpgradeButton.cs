/*
 * Forwards a button press to UiUpgrade.RcvUpGrade with this button's inspector-set upgrade type,
 * weapon, element number, and ship and bomb sub-types.
 */
using UnityEngine;

public class UpgradeButton : MonoBehaviour
{
    [SerializeField]
    private UPGRADE m_UpgradeType;

    [SerializeField]
    private WEAPON_TYPE m_WeaponType;

    [SerializeField]
    private int m_UpgradeElementNo;

    [SerializeField]
    private UPGRADE_SHIP m_UpgradeShipType;

    [SerializeField]
    private UPGRADE_BOMB m_UpgradeBombType;

    public void PushedUpgrade()
    {
        UiUpgrade.I.RcvUpGrade(m_UpgradeType, m_WeaponType, m_UpgradeElementNo, m_UpgradeShipType, m_UpgradeBombType);
    }
}
