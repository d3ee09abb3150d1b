/*
 * A pod whose child Human components leave when the player touches it; each RcvRescue grants
 * score, money and one rescue count, and the pod goes once every human has been counted.
 */
using UnityEngine;

public class RescuePod : MonoBehaviour
{
    private Collider2D m_Coll;
    private Human[] m_Humans;
    private int m_RemainNum;

    void Start()
    {
        m_Coll = GetComponent<Collider2D>();
        m_Humans = GetComponentsInChildren<Human>();
        m_RemainNum = m_Humans.Length;
    }

    void OnTriggerEnter2D(Collider2D _coll)
    {
        if (!_coll.CompareTag("Player")) return;

        //  ポッドを開けて乗員を放出
        m_Coll.enabled = false;
        for (int i = 0; i < m_Humans.Length; i++)
        {
            m_Humans[i].GoAway(this);
        }
    }

    public void RcvRescue()
    {
        MainManager.I.DirectAddMainScore(CommonDefine.HUMAN_SCORE_VALUE);
        MainManager.I.GetMoney(CommonDefine.HUMAN_VALUE);
        LocalDataMgr.I.m_GameData.m_RescueNum++;
        SoundMgr.I.PlaySe(SeType.Rescue, 1f, 1f, 0f);
        UiMainPlayerLog.I.SetLog("Rescue!\nSCORE +" + CommonDefine.HUMAN_SCORE_VALUE);

        // With 3 humans the third call destroys the pod.
        m_RemainNum--;
        if (m_RemainNum <= 0)
        {
            Destroy(gameObject);
        }
    }
}
