/*
 * An idle bomb that, once activated, grows with DOTween from zero to the scale saved by SetBomb,
 * damages each enemy weak point that enters it, then hides. A player attack collider sets off a
 * stage bomb, which grows over a fixed time. A player bomb takes its time from MainManager and
 * reports its end there.
 */
using UnityEngine;
using DG.Tweening;

public class StageBomb : MonoBehaviour
{
    //  プレイヤーのボムかステージのボムか
    [SerializeField]
    private bool m_IsPlayerBomb;

    private Vector3 m_Range;
    private bool m_IsActivated;

    public void SetBomb()
    {
        transform.DOKill();
        // SetBomb must run before activation, because activation resets the scale to zero and then
        // grows it back to this saved value.
        m_Range = transform.localScale;
        m_IsActivated = false;
    }

    public void RcvActivateBomb()
    {
        m_IsActivated = true;

        float _time = CommonDefine.STAGE_BOMB_DEFAULT_TIME;
        if (m_IsPlayerBomb)
        {
            _time = MainManager.I.TimeBombTIme;
        }

        //  爆風が広がる
        transform.localScale = Vector3.zero;
        transform.DOScale(m_Range, _time).SetEase(Ease.Linear).OnComplete(() =>
        {
            gameObject.SetActive(false);
            if (m_IsPlayerBomb)
            {
                MainManager.I.PlayerBombEnd();
            }
        });
    }

    void OnTriggerEnter2D(Collider2D _coll)
    {
        if (!m_IsActivated)
        {
            //  ステージのボムはプレイヤーの攻撃で爆発
            if (_coll.GetComponent<PlayerAttackColl>())
            {
                SoundMgr.I.PlaySe(SeType.UseBomb);
                RcvActivateBomb();
            }
            return;
        }

        if (!_coll.CompareTag("EnemyWeak")) return;

        EnemyCommonParam _param = _coll.GetComponentInParent<EnemyCommonParam>();
        if (_param)
        {
            _param.Damage(MainManager.I.GetBombDamage());
        }
    }
}
