/*
 * Drives the dock's upgrade panel and the weapon unlock panel, and applies purchases to the
 * archive. RcvOpenUpgrade picks the panel. A Weapon request for a weapon still at level 0 (other
 * than None and SingleShot) opens the unlock panel, priced from level 1. Any other request shows
 * only the matching UpgradeWeaponSetter inside the main panel. PushUnlock buys the weapon and
 * reopens through RcvOpenUpgrade, which then lands on the regular panel; RcvUpGrade, called from
 * UpgradeButton, buys one level of a single element, and after each purchase SetAllSetter redraws
 * every setter's cost and level display.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Pairs a weapon type with the setter that shows its upgrades in the main panel.
/// </summary>
[Serializable]
public class UpgradeWeaponUiData
{
    public WEAPON_TYPE m_type;
    public UpgradeWeaponSetter m_UpgradeWeaponSetter;
}

/// <summary>
/// Unlock panel content for one weapon; m_Unlock and m_Detail hold one string per language, index 0
/// used in Japan and index 1 elsewhere.
/// </summary>
[Serializable]
public class UnlockTexts
{
    public WEAPON_TYPE _type;
    public Sprite m_Icon;
    public string[] m_Unlock;
    [Multiline]
    public string[] m_Detail;
}

public class UiUpgrade : StateObjectBase<UiUpgrade, UiUpgrade.State>
{
    [SerializeField]
    private Transform m_AllMainPanel;
    [SerializeField]
    private Image m_CancelImage;
    [SerializeField]
    private UpgradeWeaponUiData m_UpgradeShipSetter;
    [SerializeField]
    private UpgradeWeaponUiData m_UpgradeBombSetter;
    [SerializeField]
    private UpgradeWeaponUiData m_UpgradeDroneSetter;
    [SerializeField]
    private UpgradeWeaponUiData[] m_UpgradeWeaponUiSetter;
    [SerializeField]
    private UnlockTexts[] m_UnlockTextsCache;
    [SerializeField]
    private Transform m_UnlockPanelTranf;
    [SerializeField]
    private Image m_WeaponIcon;
    [SerializeField]
    private Text m_UnlockText;
    [SerializeField]
    private Text m_DetailText;
    [SerializeField]
    private Text m_UnlockCostText;

    /// <summary>
    /// Overwritten with the level-1 cost each time the unlock panel opens; PushUnlock compares cash
    /// against it.
    /// </summary>
    private int m_UnlockCost = 500;
    private WEAPON_TYPE m_CurrentUnlock;
    /// <summary>
    /// Set on each RcvOpenUpgrade; tells CloseAllUpgrade which of the two panels to shrink.
    /// </summary>
    private bool m_IsUnlock;



    // シングルトンパターン
    public static UiUpgrade I { get; private set; } = default;


    private void Awake()
    {
        if (I != default)
        {
            Destroy(this.gameObject);
            return;
        }
        I = this;
    }

    // Use this for initialization
    void Start()
    {
        // 待機中
        this.stateList.Add(new StateUpgradeNone(this));

        // 待機中
        this.stateList.Add(new StateUpgradeWait(this));

        this.stateMachine = new StateMachine<UiUpgrade>();

        SetAllSetter();
        // いったんNoneに設定
        this.ChangeState(State.None);
    }


    /// <summary>
    /// Redraws every setter. Entries of m_UpgradeWeaponUiSetter without a setter are skipped, while
    /// the ship, bomb and drone setters are called without a check.
    /// </summary>
    public void SetAllSetter()
    {
        m_UpgradeShipSetter.m_UpgradeWeaponSetter.SetUpgrade();
        m_UpgradeBombSetter.m_UpgradeWeaponSetter.SetUpgrade();
        m_UpgradeDroneSetter.m_UpgradeWeaponSetter.SetUpgrade();
        for (int i = 0, length = m_UpgradeWeaponUiSetter.Length; i < length; i++)
        {
            if (!m_UpgradeWeaponUiSetter[i].m_UpgradeWeaponSetter) continue;
            m_UpgradeWeaponUiSetter[i].m_UpgradeWeaponSetter.SetUpgrade();
        }
    }

    public void RcvOpenUpgrade(UPGRADE _upgradeType, WEAPON_TYPE _weaponType)
    {
        // Opening works only from None, so a second request while a panel is up is dropped.
        if (!this.IsCurrentState(State.None)) return;

        // 効果音
        SoundMgr.I.PlaySe(SeType.OpenPanel);

        m_IsUnlock = false;
        // SingleShot is excluded, so it never shows the unlock panel even at level 0.
        if(_upgradeType == UPGRADE.Weapon && _weaponType != WEAPON_TYPE.None && _weaponType != WEAPON_TYPE.SingleShot)
        {
            var t_lv = GameArchive.I.GetUpgradeLv(_upgradeType, _weaponType, 0, UPGRADE_SHIP.None, UPGRADE_BOMB.None);
            if (t_lv == 0)
            {
                m_IsUnlock = true;
                m_CurrentUnlock = _weaponType;
                // Unlocking buys level 1, so the price is the cost of t_lv + 1 with t_lv at 0.
                m_UnlockCost = UpgradeMaster.I.GetCost(t_lv + 1, _upgradeType, _weaponType, 0, UPGRADE_SHIP.None, UPGRADE_BOMB.None);
            }
        }

        if (m_IsUnlock)
        {
            var id = 0;
            if(!GameArchive.I.RegionIsJapan())
            {
                id = 1;
            }
            // m_UnlockTextsCache is indexed by the WEAPON_TYPE's integer value, so its inspector
            // order must match the enum.
            m_UnlockText.text = m_UnlockTextsCache[((int)m_CurrentUnlock)].m_Unlock[id];
            m_DetailText.text = m_UnlockTextsCache[((int)m_CurrentUnlock)].m_Detail[id];
            m_WeaponIcon.sprite = m_UnlockTextsCache[((int)m_CurrentUnlock)].m_Icon;
            m_UnlockCostText.text = m_UnlockCost.ToString();
            // Red cost text marks an unaffordable unlock; the panel still opens, and PushUnlock
            // refuses the purchase.
            if (m_UnlockCost > LocalDataMgr.I.m_GameData.m_Cash)
            {
                m_UnlockCostText.color = CommonDefine.DefaultTextColorRed;
            }
            else
            {
                m_UnlockCostText.color = CommonDefine.DefaultTextColor;
            }

            m_UnlockPanelTranf.DOScale(1f, 0.3f).SetUpdate(true).OnComplete(() =>
            {
                m_CancelImage.enabled = true;
                this.ChangeState(State.Wait);
            });
        }
        else
        {
            // Hides every setter first so only the one for this request is left visible.
            m_UpgradeShipSetter.m_UpgradeWeaponSetter.gameObject.SetActive(false);
            m_UpgradeBombSetter.m_UpgradeWeaponSetter.gameObject.SetActive(false);
            m_UpgradeDroneSetter.m_UpgradeWeaponSetter.gameObject.SetActive(false);
            for (int i = 0, length = m_UpgradeWeaponUiSetter.Length; i < length; i++)
            {
                if (!m_UpgradeWeaponUiSetter[i].m_UpgradeWeaponSetter) continue;
                m_UpgradeWeaponUiSetter[i].m_UpgradeWeaponSetter.gameObject.SetActive(false);
            }

            switch (_upgradeType)
            {
                case UPGRADE.Ship:
                    m_UpgradeShipSetter.m_UpgradeWeaponSetter.gameObject.SetActive(true);
                    break;
                case UPGRADE.Bomb:
                    m_UpgradeBombSetter.m_UpgradeWeaponSetter.gameObject.SetActive(true);
                    break;
                case UPGRADE.Drone:
                    m_UpgradeDroneSetter.m_UpgradeWeaponSetter.gameObject.SetActive(true);
                    break;
                case UPGRADE.Weapon:
                    // Weapon None has no setter, so the request ends and DockFlow goes back to
                    // Wait without opening anything.
                    if (_weaponType == WEAPON_TYPE.None)
                    {
                        DockFlow.I.ChangeState(DockFlow.State.Wait);
                        return;
                    }
                    // Same enum-to-index mapping as the unlock texts: a setter's position in
                    // m_UpgradeWeaponUiSetter must equal its WEAPON_TYPE value.
                    m_UpgradeWeaponUiSetter[((int)_weaponType)].m_UpgradeWeaponSetter.gameObject.SetActive(true);
                    break;
                // Any other upgrade type opens nothing and returns control to DockFlow.
                default:
                    DockFlow.I.ChangeState(DockFlow.State.Wait);
                    return;
            }

            m_AllMainPanel.DOScale(1f, 0.3f).SetUpdate(true).OnComplete(() =>
            {
                m_CancelImage.enabled = true;
                this.ChangeState(State.Wait);
            });
        }
    }




    public void CloseAllUpgrade()
    {
        // Guarded by Wait, so it does nothing during the opening tween or after PushUnlock has
        // dropped to None.
        if (!this.IsCurrentState(State.Wait)) return;
        this.ChangeState(State.None);
        // 効果音
        SoundMgr.I.PlaySe(SeType.Button_Cancel);
        m_CancelImage.enabled = false;
        if (m_IsUnlock)
        {
            m_UnlockPanelTranf.DOScale(0f, 0.3f).SetUpdate(true).OnComplete(() =>
            {
                DockFlow.I.ChangeState(DockFlow.State.Wait);
            });
        }
        else
        {
            m_AllMainPanel.DOScale(0f, 0.3f).SetUpdate(true).OnComplete(() =>
            {
                DockFlow.I.ChangeState(DockFlow.State.Wait);
            });
        }
    }




    public void PushUnlock()
    {
        if (!IsCurrentState(State.Wait)) return;

        // With too little cash, the refusal sound plays and the state stays Wait.
        if(LocalDataMgr.I.m_GameData.m_Cash < m_UnlockCost)
        {
            // 効果音
            SoundMgr.I.PlaySe(SeType.Button_NoAct);
            return;
        }
        // None is required here because RcvOpenUpgrade, called at the end, returns unless the
        // state is None.
        ChangeState(State.None);

        // 効果音
        SoundMgr.I.PlaySe(SeType.BuyUpgrade);

        GameArchive.I.UpgradeLv(UPGRADE.Weapon, m_CurrentUnlock, 0, UPGRADE_SHIP.None, UPGRADE_BOMB.None);
        // The cost is passed in negated.
        GameArchive.I.GetLostCash(-m_UnlockCost);
        DockFlow.I.UpdateCashText();
        SetAllSetter();
        // The unlock panel is hidden instantly instead of tweened. Since the weapon is now level
        // 1, the reopened request takes the regular path and shows that weapon's setter.
        m_UnlockPanelTranf.localScale = Vector3.zero;
        RcvOpenUpgrade(UPGRADE.Weapon, m_CurrentUnlock);
    }



    public void RcvUpGrade(UPGRADE _upgradeType, WEAPON_TYPE _weaponType,int _weaponElementNo, UPGRADE_SHIP _upgradeShipType, UPGRADE_BOMB _upgradeBombType)
    {
        // Purchases are accepted only while a panel is open and idle.
        if (!IsCurrentState(State.Wait)) return;

        int t_nowLv = 0;
        int t_maxLv = 0;
        int t_cost = 0;

        bool t_canBuy = true;

        t_nowLv = GameArchive.I.GetUpgradeLv(_upgradeType, _weaponType, _weaponElementNo, _upgradeShipType, _upgradeBombType);
        t_maxLv = UpgradeMaster.I.GetMaxLv(_upgradeType, _weaponType, _weaponElementNo, _upgradeShipType, _upgradeBombType);
        // A maxed element can't be bought; t_cost stays 0 and the refusal sound plays.
        if(t_nowLv >= t_maxLv)
        {
            t_canBuy = false;
        }
        else
        {
            // Prices the next level: an element at level 2 is charged the cost for level 3.
            t_cost = UpgradeMaster.I.GetCost(t_nowLv + 1, _upgradeType, _weaponType, _weaponElementNo, _upgradeShipType, _upgradeBombType);
            // Buying needs cash of at least the cost, so equal cash is enough.
            if (LocalDataMgr.I.m_GameData.m_Cash < t_cost)
            {
                t_canBuy = false;
            }
        }

        if (t_canBuy)
        {
            // 効果音
            SoundMgr.I.PlaySe(SeType.BuyUpgrade);
            GameArchive.I.UpgradeLv(_upgradeType, _weaponType, _weaponElementNo, _upgradeShipType, _upgradeBombType);
            GameArchive.I.GetLostCash(-t_cost);

            // The purchase count and total spend are saved together with the game data.
            LocalDataMgr.I.m_GameData.m_UpgradeNum++;
            LocalDataMgr.I.m_GameData.m_SumUpgradeCost += t_cost;
            LocalDataMgr.I.Save(LOCAL_DATA.GameData);

            DockFlow.I.UpdateCashText();
            SetAllSetter();
            // Achievement progress is the upgrade count divided by 100: 37 upgrades report 0.37
            // and 100 report 1.0.
            var t_report = LocalDataMgr.I.m_GameData.m_UpgradeNum / 100f;
            RankingUtility.ReportProgress(ACHIEVEMENT.ModifyWeapon100time, t_report);
        }
        else
        {
            // 効果音
            SoundMgr.I.PlaySe(SeType.Button_NoAct); 
        }
    }


    /// <summary>
    /// Both states have empty bodies; the State value only gates the public methods.
    /// </summary>
    public class StateUpgradeNone : State<UiUpgrade>
    {
        public StateUpgradeNone(UiUpgrade owner) : base(owner) { }

        public override void Enter()
        {
        }

        public override void Execute()
        {
            return;
        }

        public override void Exit()
        {
        }
    }

    public class StateUpgradeWait : State<UiUpgrade>
    {
        public StateUpgradeWait(UiUpgrade owner) : base(owner) { }

        public override void Enter()
        {
        }

        public override void Execute()
        {
            
        }

        public override void Exit()
        {
        }
    }

    public enum State
    {
        None,
        Wait,
    }
}
