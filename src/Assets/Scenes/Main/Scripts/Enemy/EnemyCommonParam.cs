/*
 * Holds one enemy's hit points, colliders and spawn state, and replays its spawn on every
 * activation, so one pooled instance can be reused. Awake scales max HP by difficulty once, and
 * each OnEnable calls Init, which resets HP, turns the colliders off and grows the object from
 * zero scale. When that tween ends, the enemy may move and collide, and the spawn event fires.
 * Update asks MainManager to check collisions only while play is running and the enemy can move.
 * Damage lowers HP; at zero or below it reports the kill and deactivates the object.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

public class EnemyCommonParam : MonoBehaviour
{
    public EnemyNo MyEnmeyNo;

    [SerializeField]
    private Collider2D[] m_Colls;
    [SerializeField]
    private UnityEvent m_StartAct; //  ポッドから出る時にイベント処理させたい場合はここに入れる
    public int m_Hp = 100;
    public int m_MaxHp = 100;
    public float m_Hankei;
    public bool m_CanMove; //  プレイヤーに当たらない即死対策
    public Transform m_ThisTransf;

    /// <summary>
    /// Runs once per instance, not on each pool reuse, so the scaling is applied exactly once: 100
    /// becomes 90 on SpaceTrucker and 110 on GaracticAce, and other difficulties keep the value.
    /// </summary>
    private void Awake()
    {
        //  難易度に応じてHP変更
        switch (GameArchive.I.CurrentDifficulty)
        {
            case DIFFICULTY.SpaceTrucker:
                m_MaxHp = (int)(m_MaxHp * 0.9f);
                break;
            case DIFFICULTY.GaracticAce:
                m_MaxHp = (int)(m_MaxHp * 1.1f);
                break;
        }
    }

    private void OnEnable()
    {
        Init();
    }

    /// <summary>
    /// 初期化
    /// </summary>
    private void Init()
    {
        if (m_ThisTransf == null)
        {
            m_ThisTransf = transform;
        }
        //  動かなくしとく
        m_CanMove = false;
        SetColl(false);

        //  現在ステージのHPの割合と現在武器の数に応じてHP変更
        m_Hp = (int)(m_MaxHp * StageMgr.I.EnemyHpRate);
        if (CommonDefine.IsBoss(MyEnmeyNo))
        {
            m_Hp += (MainManager.I.EquipedWeaponNum * 500);
        }

        //  スポーンの演出
        m_ThisTransf.DOKill();
        m_ThisTransf.localScale = Vector3.zero;
        // Colliders, movement and the start event stay off until the scale-up ends, so the enemy
        // can't hit or be hit while it is still appearing.
        m_ThisTransf.DOScale(1f, CommonDefine.ENEMY_SPAWN_FADE_TIME).SetEase(Ease.InSine).OnComplete(() => {
            m_CanMove = true;
            SetColl(true);
            //  イベントコール
            if (m_StartAct != null)
            {
                m_StartAct.Invoke();
            }
        });
    }

    private void Update()
    {
        if (!MainFlow.I.IsGaming) { return; }
        if (!m_ThisTransf) { return; }
        if (!m_CanMove) { return; }

        // The collision check is handed to MainManager, which gets this component, rather than
        // being done through Unity trigger callbacks here.
        MainManager.I.CheckTriggerEnter(this);
    }

    /// <summary>
    /// コライダー切り替え処理
    /// </summary>
    /// <param name="_act"></param>
    private void SetColl(bool _act)
    {
        for (int i = 0; i < m_Colls.Length; i++)
        {
            m_Colls[i].enabled = _act;
        }
    }

    private void DeleteObj()
    {
        SetColl(false);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// ダメージを受ける
    /// </summary>
    /// <param name="_value"></param>
    /// <returns>true=死亡, false=生存</returns>
    public bool Damage(int _value)
    {
        m_Hp -= _value;
        if (m_Hp <= 0)
        {
            //  通知
            MainManager.I.RcvKillEnemy(MyEnmeyNo, transform.position);

            if (MyEnmeyNo == EnemyNo.Pirate)
            {
                // Pirates need their AI told about the death before the object is hidden; this
                // assumes an AiPirate component exists on the same object.
                AiPirate ai = GetComponent<AiPirate>();
                ai.Death();
            }

            DeleteObj();
            return true;
        }
        return false;
    }
}
