using UnityEngine;

public class StageItem : MonoBehaviour
{
    //  残り耐久（攻撃を受ける回数）
    private int m_Hits;

    public void SetItem(int _hits)
    {
        m_Hits = _hits;
        MainBinder.I.m_StageItemText.text = m_Hits.ToString();
        MainBinder.I.m_StageItemFollowText.SetTarget(transform);
    }

    void OnTriggerEnter2D(Collider2D _coll)
    {
        if (m_Hits <= 0) return;
        if (!_coll.GetComponent<PlayerAttackColl>()) return;

        m_Hits--;
        MainBinder.I.m_StageItemText.text = m_Hits.ToString();
        if (m_Hits > 0) return;

        MainManager.I.ActivteStageItemEffect(transform.position);
        StageMgr.I.m_VoyageStageItemIsEnable = false;
        Destroy(gameObject);
    }
}
