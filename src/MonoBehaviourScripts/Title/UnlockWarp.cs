/*
 * Shows the title-screen warp hole, with its sprite and trigger collider enabled, only once the
 * ranking data records at least 15 planets survived. Below that it hides both and shows a
 * localized unlock hint. The check runs once in Start, so the warp stays as set for the object's
 * lifetime.
 */
using UnityEngine;

public class UnlockWarp : MonoBehaviour
{
    [SerializeField]
    private TextMesh m_LockText;

    [SerializeField]
    private SpriteRenderer m_WarpHoleSpriteR;

    [SerializeField]
    private Collider2D m_TriggerColl;

    void Start()
    {
        if (GameArchive.I.RegionIsJapan())
        {
            m_LockText.text = "Unlock:\n15の惑星で生き残る";
        }
        else
        {
            m_LockText.text = "Unlock:\nSurvive 15 Planets";
        }
        
        if (LocalDataMgr.I.m_RankingData.SurvivePlanet >= 15)
        {
            m_WarpHoleSpriteR.enabled = true;
            m_LockText.gameObject.SetActive(false);
            m_TriggerColl.enabled = true;
        }
        else
        {
            m_WarpHoleSpriteR.enabled = false;
            m_LockText.gameObject.SetActive(true);
            m_TriggerColl.enabled = false;
        }
    }
}
