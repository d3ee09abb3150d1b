/*
 * Handlers for the debug panel's buttons. Opening the panel freezes time by setting the scale to
 * 0, and closing it sets the scale back to 1. The other buttons forward debug commands to
 * MainManager or flip its cheat flags.
 */
using UnityEngine;
using DG.Tweening;

public class UiMainDebug : MonoBehaviour
{

    [SerializeField]
    private GameObject m_MainPanel;
    [SerializeField]
    private CanvasGroup m_DebugButtonCanves = null;
    [SerializeField]
    private GameObject m_PlayerWeak;

    // ========================================

    public void SwitchDebugPanel() {
        if (m_MainPanel.activeSelf) {
            m_MainPanel.SetActive(false);
            // Closing always restores a time scale of 1, whatever it was before the panel opened.
            SelnobexTime.SetTimeScale(1f);
        }
        else {
            m_MainPanel.SetActive(true);
            SelnobexTime.SetTimeScale(0f);
        }
    }

    public void SendDebugAddRemain() {
        MainManager.I.RcvDebug(MainDebug.AddRemain);
    }

    public void SendDebugManyWeapon() {
        MainManager.I.RcvDebug(MainDebug.ManyWeapon);
    }

    public void SendDebugScorex100() {
        MainManager.I.RcvDebug(MainDebug.Score_x100);
    }
    public void SendDebugMoneyx100() {
        MainManager.I.RcvDebug(MainDebug.Money_x100);
    }

    // Close ボタンの 小さい枠をおしたとき
    public void UnVisibleDebugButton() {
        // Alpha 0 only hides the group; interactable and raycast settings are unchanged.
        m_DebugButtonCanves.alpha = 0f;
    }

    public void PushMuteki() {
        MainManager.I.m_PlayerMuteki = !MainManager.I.m_PlayerMuteki;
        // PlayerWeak is inactive while invincibility is on and active while it is off, keeping the
        // object in step with the flag.
        m_PlayerWeak.SetActive(!MainManager.I.m_PlayerMuteki);
    }

    public void PushNoWeaponDamage() {
        MainManager.I.m_NoWeaponDamage = !MainManager.I.m_NoWeaponDamage;
    }

    public void PushNoDeathEnemy() {
        MainManager.I.m_NoDeathEnemy = !MainManager.I.m_NoDeathEnemy;
    }

    // ========================================
}
