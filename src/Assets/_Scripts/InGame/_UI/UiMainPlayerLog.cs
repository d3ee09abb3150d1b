/*
 * Shows a short text message that rises on screen and then hides itself, through one shared
 * instance.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UiMainPlayerLog : MonoBehaviour {
	[SerializeField] Text			m_LogText;
	[SerializeField] RectTransform	m_TextRectTransf;

	public static UiMainPlayerLog I { get; private set; }
	void Awake() {
		if (I != null) {
			Destroy(gameObject);
			return;
		}
		I = this;
	}

	public void SetLog(string _log) {
		m_LogText.text = _log;

		// Stopping the running tween lets a new message restart from y 80 instead of mid-rise.
		m_TextRectTransf.DOKill();

		m_TextRectTransf.anchoredPosition = new Vector2(0, 80);
		m_LogText.gameObject.SetActive(true);
		m_TextRectTransf.DOAnchorPosY(150f, 3).SetEase(Ease.OutExpo).SetUpdate(false).OnComplete(() => {
			m_LogText.gameObject.SetActive(false);
		});
	}
}
