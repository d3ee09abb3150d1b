/*
 * Fills one upgrade card with a cost text and a row of level pips for each of up to three upgrade
 * elements. SetUpgrade reads each element's current level from GameArchive, and its maximum and
 * next-level cost from UpgradeMaster. SetCost or SetMax then writes the text and SetLevelObj
 * colors the pips. Ship cards use the Remain, WeaponScaner and Size rows, Bomb cards the Num,
 * Range and Time rows, and Weapon and Drone cards element numbers 0 to 2 of m_WeaponType.
 * UiUpgrade calls SetUpgrade on its cards at start and after each purchase, so the cost colors
 * follow the current cash.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UpgradeWeaponSetter : MonoBehaviour
{
    [SerializeField]
    private WEAPON_TYPE m_WeaponType;

    [SerializeField]
    private UPGRADE m_UpgradeType = UPGRADE.Weapon;

    /// <summary>
    /// One entry per row, indices 0 to 2; m_CostText and m_LvObjs are indexed by the same row
    /// number.
    /// </summary>
    [SerializeField]
    private Text[] m_CostText = new Text[3];

    [SerializeField]
    private GameObject[] m_LvObjs = new GameObject[3];

    public void SetUpgrade()
    {
        int t_currentLv = 0;
        int t_maxLv = 0;
        int t_cost = 0;

        // Any other upgrade type leaves the card unchanged.
        switch (m_UpgradeType)
        {
            case UPGRADE.Ship:
                // 0 : 残機
                t_currentLv = GameArchive.I.GetUpgradeLv(m_UpgradeType, WEAPON_TYPE.None, 0, UPGRADE_SHIP.Remain, UPGRADE_BOMB.None);
                t_maxLv = UpgradeMaster.I.GetMaxLv(m_UpgradeType, WEAPON_TYPE.None, 0, UPGRADE_SHIP.Remain, UPGRADE_BOMB.None);
                // At or above max the row shows "Max Lv"; otherwise it shows the cost of the next
                // level.
                if (t_currentLv >= t_maxLv)
                {
                    SetMax(0);
                }
                else
                {
                    t_cost = UpgradeMaster.I.GetCost(t_currentLv + 1, m_UpgradeType, WEAPON_TYPE.None, 0, UPGRADE_SHIP.Remain, UPGRADE_BOMB.None);
                    SetCost(0, t_cost);
                }
                SetLevelObj(0, t_currentLv,t_maxLv);

                // 1 : パルスレーダー
                t_currentLv = GameArchive.I.GetUpgradeLv(m_UpgradeType, WEAPON_TYPE.None, 0, UPGRADE_SHIP.WeaponScaner, UPGRADE_BOMB.None);
                t_maxLv = UpgradeMaster.I.GetMaxLv(m_UpgradeType, WEAPON_TYPE.None, 0, UPGRADE_SHIP.WeaponScaner, UPGRADE_BOMB.None);
                if (t_currentLv >= t_maxLv)
                {
                    SetMax(1);
                }
                else
                {
                    t_cost = UpgradeMaster.I.GetCost(t_currentLv + 1, m_UpgradeType, WEAPON_TYPE.None, 0, UPGRADE_SHIP.WeaponScaner, UPGRADE_BOMB.None);
                    SetCost(1, t_cost);
                }
                SetLevelObj(1, t_currentLv, t_maxLv);

                // 2 : 船体大きさ
                t_currentLv = GameArchive.I.GetUpgradeLv(m_UpgradeType, WEAPON_TYPE.None, 0, UPGRADE_SHIP.Size, UPGRADE_BOMB.None);
                t_maxLv = UpgradeMaster.I.GetMaxLv(m_UpgradeType, WEAPON_TYPE.None, 0, UPGRADE_SHIP.Size, UPGRADE_BOMB.None);
                if (t_currentLv >= t_maxLv)
                {
                    SetMax(2);
                }
                else
                {
                    t_cost = UpgradeMaster.I.GetCost(t_currentLv + 1, m_UpgradeType, WEAPON_TYPE.None, 0, UPGRADE_SHIP.Size, UPGRADE_BOMB.None);
                    SetCost(2, t_cost);
                }
                SetLevelObj(2, t_currentLv, t_maxLv);

                break;
            case UPGRADE.Bomb:
                // 0 : ボム数
                t_currentLv = GameArchive.I.GetUpgradeLv(UPGRADE.Bomb, WEAPON_TYPE.None, 0, UPGRADE_SHIP.None, UPGRADE_BOMB.Num);
                t_maxLv = UpgradeMaster.I.GetMaxLv(UPGRADE.Bomb, WEAPON_TYPE.None, 0, UPGRADE_SHIP.None, UPGRADE_BOMB.Num);
                if (t_currentLv >= t_maxLv)
                {
                    SetMax(0);
                }
                else
                {
                    t_cost = UpgradeMaster.I.GetCost(t_currentLv + 1, UPGRADE.Bomb, WEAPON_TYPE.None, 0, UPGRADE_SHIP.None, UPGRADE_BOMB.Num);
                    SetCost(0, t_cost);
                }
                SetLevelObj(0, t_currentLv, t_maxLv);

                // 1 : ボム範囲
                t_currentLv = GameArchive.I.GetUpgradeLv(UPGRADE.Bomb, WEAPON_TYPE.None, 0, UPGRADE_SHIP.None, UPGRADE_BOMB.Range);
                t_maxLv = UpgradeMaster.I.GetMaxLv(UPGRADE.Bomb, WEAPON_TYPE.None, 0, UPGRADE_SHIP.None, UPGRADE_BOMB.Range);
                if (t_currentLv >= t_maxLv)
                {
                    SetMax(1);
                }
                else
                {
                    t_cost = UpgradeMaster.I.GetCost(t_currentLv + 1, UPGRADE.Bomb, WEAPON_TYPE.None, 0, UPGRADE_SHIP.None, UPGRADE_BOMB.Range);
                    SetCost(1, t_cost);
                }
                SetLevelObj(1, t_currentLv, t_maxLv);

                // 2 : ボム時間
                t_currentLv = GameArchive.I.GetUpgradeLv(UPGRADE.Bomb, WEAPON_TYPE.None, 0, UPGRADE_SHIP.None, UPGRADE_BOMB.Time);
                t_maxLv = UpgradeMaster.I.GetMaxLv(UPGRADE.Bomb, WEAPON_TYPE.None, 0, UPGRADE_SHIP.None, UPGRADE_BOMB.Time);
                if (t_currentLv >= t_maxLv)
                {
                    SetMax(2);
                }
                else
                {
                    t_cost = UpgradeMaster.I.GetCost(t_currentLv + 1, UPGRADE.Bomb, WEAPON_TYPE.None, 0, UPGRADE_SHIP.None, UPGRADE_BOMB.Time);
                    SetCost(2, t_cost);
                }
                SetLevelObj(2, t_currentLv, t_maxLv);

                break;
            case UPGRADE.Weapon:
            case UPGRADE.Drone:
                for (int i = 0; i < 3; i++)
                {
                    t_currentLv = GameArchive.I.GetUpgradeLv(m_UpgradeType, m_WeaponType, i, UPGRADE_SHIP.None, UPGRADE_BOMB.None);
                    t_maxLv = UpgradeMaster.I.GetMaxLv(m_UpgradeType, m_WeaponType, i, UPGRADE_SHIP.None, UPGRADE_BOMB.None);
                    // A max level of 0 or less means the element doesn't exist for this weapon, so
                    // the whole row (the pips' parent) is hidden and no cost is read.
                    if (t_maxLv <= 0)
                    {
                        m_LvObjs[i].transform.parent.gameObject.SetActive(false);
                        continue;
                    }
                    if (t_currentLv >= t_maxLv)
                    {
                        SetMax(i);
                    }
                    else
                    {
                        t_cost = UpgradeMaster.I.GetCost(t_currentLv + 1, m_UpgradeType, m_WeaponType, i, UPGRADE_SHIP.None, UPGRADE_BOMB.None);
                        SetCost(i, t_cost);
                    }
                    SetLevelObj(i, t_currentLv,t_maxLv);
                }
                break;
        }
    }

    /// <summary>
    /// Pips are numbered from 1. Pips above the max are disabled, pips up to the current level turn
    /// white, and the rest get the default color. With max 3, current 1 and five pips: pip 1 is
    /// white, 2 and 3 are default, and 4 and 5 are disabled.
    /// </summary>
    private void SetLevelObj(int _index,int _currentLv,int _maxLv)
    {
        // GetComponentsInChildren returns Images on active objects only, including an Image on the
        // row object itself if it has one.
        var t_images = m_LvObjs[_index].transform.GetComponentsInChildren<Image>();
        for (int i = 0, length = t_images.Length; i < length; i++)
        {
            var t_no = i + 1;
            if(t_no > _maxLv)
            {
                t_images[i].enabled = false;
                continue;
            }
            if (t_no <= _currentLv)
            {
                t_images[i].color = Color.white;
            }
            else
            {
                t_images[i].color = CommonDefine.DefaultTextColor;
            }
        }
    }


    private void SetMax(int _index)
    {
        m_CostText[_index].text = "Max Lv";
        // Vector4 converts implicitly to Color, read as RGBA.
        m_CostText[_index].color = new Vector4(1f, 0.56f, 0.37f, 1);
    }

    private void SetCost(int _index, int _cost)
    {
        // Affordability uses >=, so cash exactly equal to the cost shows the default color: 500
        // cash for a 500 cost is not red.
        var t_enableBuy = (LocalDataMgr.I.m_GameData.m_Cash >= _cost);
        m_CostText[_index].text = _cost.ToString();
        if (t_enableBuy)
        {
            m_CostText[_index].color = CommonDefine.DefaultTextColor;
        }
        else
        {
            m_CostText[_index].color = CommonDefine.DefaultTextColorRed;
        }
    }
}
