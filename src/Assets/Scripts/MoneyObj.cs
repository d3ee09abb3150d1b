/*
 * Pays out ten times its x scale, rounded (1.26 gives 13), when a WeaponData's own m_MoneySensor
 * touches it, then hides itself.
 */
using UnityEngine;

public class MoneyObj : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D _coll)
    {
        //  装備した兵器のマネーセンサーだけが拾う
        WeaponData _data = _coll.GetComponentInParent<WeaponData>();
        if (!_data || _data.m_MoneySensor != _coll) return;

        MainManager.I.GetMoney(Mathf.RoundToInt(transform.localScale.x * 10f));
        gameObject.SetActive(false);
    }
}
