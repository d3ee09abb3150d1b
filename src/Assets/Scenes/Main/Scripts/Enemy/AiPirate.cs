/*
 * Moves a pirate straight away from the player during play and removes it, with a log line in the
 * region's language, once its escape timer passes CommonDefine.VOYAGE_PIRATE_ESCAPE_TIME.
 */
using UnityEngine;

public class AiPirate : MonoBehaviour
{
    [SerializeField]
    private float m_MoveSpeed = 4f;

    private Transform m_Transf;
    private float m_Timer;

    void Start()
    {
        m_Transf = transform;
    }

    void Update()
    {
        if (!MainFlow.I.IsGaming) return;

        //  プレイヤーから逃げる
        Vector2 _vec = m_Transf.position - PlayerControler.I.GetPlayerTransf.position;
        m_Transf.position = (Vector2)m_Transf.position + _vec.normalized * m_MoveSpeed * SelnobexTime.GetWorldSpeed();

        // The timer sums the same per-frame world speed used for movement, so it halts while play
        // is stopped.
        m_Timer += SelnobexTime.GetWorldSpeed();
        if (m_Timer > CommonDefine.VOYAGE_PIRATE_ESCAPE_TIME)
        {
            if (GameArchive.I.RegionIsJapan())
            {
                UiMainPlayerLog.I.SetLog("賞金首ニ逃ゲラレタ");
            }
            else
            {
                UiMainPlayerLog.I.SetLog("The Pirate Escaped");
            }
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Removal without the escape log.
    /// </summary>
    public void Death()
    {
        Destroy(gameObject);
    }
}
