/*
 * A single-use button that shows the icon for its drone type and, when pressed during gameplay,
 * deploys that drone and dims itself.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class DroneButton : MonoBehaviour {

    [SerializeField]
    private Image m_DroneIconImage = null;
    [SerializeField]
    private CanvasGroup m_ButtonCanvas = null;

    // ========================================

    private DRONE_TYPE m_DroneType;	//!< ボタンが持つドローンタイプ
	private bool m_Used;

    // ========================================

    public void SetDroneButton(DRONE_TYPE _type) {
        m_DroneType = _type;

        // アイマーク
        m_DroneIconImage.sprite = CommonDefine.LoadDroneSprite(m_DroneType);

        // The button's own Image is registered with StageMgr only when one is attached.
        Image img = GetComponent<Image>();
        if (img) {
            StageMgr.I.AddDroneButtonImage(img);
        }
    }

    // --------------------
    public void PushDroneButton() {
		// m_Used is set only after the gameplay check passes, so presses outside gameplay do not
		// use up the button.
		if (m_Used) {
			return;
		}
		if (!MainFlow.I.IsGaming) {
			return;
		}
		
		m_Used = true;

        MainManager.I.SetDrone(m_DroneType);
        // Dimming is only visual; m_Used is what blocks repeat presses.
        m_ButtonCanvas.alpha = 0.2f;
    }



    // ========================================
}
