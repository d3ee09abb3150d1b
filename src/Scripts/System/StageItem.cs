/*
 * An item that counts down player attack hits on MainBinder's shared label. On the last hit it
 * triggers MainManager's item effect at its position and destroys itself. Whether destroyed or
 * left over after the current stage number changes, it clears StageMgr's m_VoyageStageItemIsEnable
 * at most once.
 */
using UnityEngine;

public class StageItem : MonoBehaviour
{
    //  残り耐久（攻撃を受ける回数）
    private int m_Hits;
    //  置かれた惑星
    private int m_StageNo;
    //  ステージから消えた（m_VoyageStageItemIsEnable を下ろした）
    private bool m_IsGone;

    public void SetItem(int _hits)
    {
        m_Hits = _hits;
        m_StageNo = MainManager.I.CurrentStageNo;
        MainBinder.I.m_StageItemText.text = m_Hits.ToString();
        MainBinder.I.m_StageItemFollowText.SetTarget(transform);
    }

    void Update()
    {
        //  惑星が終わった: 次の惑星へのワープで武器と一緒に片付けられるので、次の惑星はまたアイテムを抽選できる
        if (m_StageNo != MainManager.I.CurrentStageNo) Gone();
    }

    void OnTriggerEnter2D(Collider2D _coll)
    {
        // Once no hits are left, further hits are blocked, so an item set with 0 can't be broken.
        if (m_Hits <= 0) return;
        if (!_coll.GetComponent<PlayerAttackColl>()) return;

        m_Hits--;
        MainBinder.I.m_StageItemText.text = m_Hits.ToString();
        if (m_Hits > 0) return;

        MainManager.I.ActivteStageItemEffect(transform.position);
        Destroy(gameObject);
    }

    void OnDestroy()
    {
        Gone();
    }

    //  壊れた・片付けられた: ステージにアイテムはもうない（シーン切り替えでは StageMgr が先に消えていることがある）
    void Gone()
    {
        if (m_IsGone || !StageMgr.I) return;
        m_IsGone = true;
        StageMgr.I.m_VoyageStageItemIsEnable = false;
    }
}
