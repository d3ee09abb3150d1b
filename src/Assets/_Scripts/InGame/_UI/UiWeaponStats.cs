/*
 * Colors a pool of slot images to show how many weapon slots are still free.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UiWeaponStats : MonoBehaviour {
	[SerializeField] GameObject m_SetImage;
	[SerializeField] Transform m_ImageParent;

	List<Image> m_SetImageList = new List<Image>();

	public void UpdateSetStats() {
		int _maxCount = MainManager.I.EquipWeaponMax;
		int _equippingCount = MainManager.I.EquipedWeaponNum;
		int _equipableCount = _maxCount - _equippingCount;

		// Images are only ever added, so the pool keeps its largest size; with a maximum of 5 and
		// 2 equipped, images 0 to 2 take the player color.
		while (m_SetImageList.Count < _maxCount) {
			m_SetImageList.Add(Instantiate(m_SetImage, m_ImageParent, false).GetComponent<Image>());
		}


		for (int _i = 0; _i < m_SetImageList.Count; _i++) {
			if (_i < _equipableCount) {
				m_SetImageList[_i].color = StageMgr.I.PlayerColor;
			} else {
				m_SetImageList[_i].color = CommonDefine.DefaultTextColor;
			}
		}
	}
}
