/*
 * Gates the Voyage-mode launch pad behind surviving 10 planets. Start picks the localized lock
 * label and enables the trigger only when the saved ranking reaches 10. Touching the enabled
 * trigger sets StarFighter difficulty and Voyage mode before leaving the dock.
 */
using UnityEngine;
using UnityEngine.UI;


public class DockObjVoyage : MonoBehaviour
{
    [SerializeField]
    TextMesh m_LockTextObj = null;

    [SerializeField]
    TextMesh m_UnlockTextObj = null;

    [SerializeField]
    Collider2D m_TriggerColl = null;

    // Start is called before the first frame update
    void Start()
    {

        if(GameArchive.I.RegionIsJapan())
        {
            m_LockTextObj.text = "Unlock: 10の惑星で生き残る";
        }
        else
        {
            m_LockTextObj.text = "Unlock: Survive 10 Planets";
        }

        // Reaching exactly 10 already unlocks it.
        if (LocalDataMgr.I.m_RankingData.SurvivePlanet >= 10)
        {
            m_UnlockTextObj.gameObject.SetActive(true);
            m_LockTextObj.gameObject.SetActive(false);

            m_TriggerColl.enabled = true;
        }
        else
        {
            m_LockTextObj.gameObject.SetActive(true);
            m_UnlockTextObj.gameObject.SetActive(false);

            m_TriggerColl.enabled = false;
        }

    }

    private void OnTriggerEnter2D(Collider2D _coll)
    {
        GameArchive.I.SetDifficulty(DIFFICULTY.StarFighter);
        GameArchive.I.SetMode(MODE.Voyage);
        DockFlow.I.RcvGoOut();
    }
}
