/*
 * Animates a rescued person thrown out of a RescuePod and reports to that pod when the person is
 * collected. Start disables the collider so nothing touches it early. GoAway then tweens it to a
 * random point around the pod and enables the collider once it arrives, while a looping spin
 * plays. Any trigger contact except one named PlayerWeak reports the rescue to the parent pod and
 * destroys the object.
 */
using UnityEngine;
using DG.Tweening;

public class Human : MonoBehaviour
{
    private Transform m_HumanTransf;
    private Collider2D m_Coll;
    private RescuePod m_Parent;

    // Start is called before the first frame update
    void Start()
    {
        m_Coll = GetComponent<Collider2D>();
        m_Coll.enabled = false;
        m_HumanTransf = transform;
    }

    public void GoAway(RescuePod _parent)
    {
        m_Parent = _parent;

        // Uses the same 20-slot, 18-degree ring as enemy spawning, with a random slot and a random
        // radius of 5 to 20 units.
        Vector2 _targetPos = m_HumanTransf.position;
        int _dividendNum = 20;
        float _distance = Random.Range(5f, 20f);
        int _countIndex = Random.Range(1, _dividendNum + 1);
        float _kakudo = 360f / _dividendNum;
        float _hougaku = (90 - _kakudo * _countIndex) * Mathf.Deg2Rad;
        _targetPos.x = _targetPos.x + _distance * Mathf.Cos(_hougaku);
        _targetPos.y = _targetPos.y + _distance * Mathf.Sin(_hougaku);

        //  移動処理
        m_HumanTransf.DOMove(_targetPos, 2f).OnComplete(() => {
            m_Coll.enabled = true;
        });

        //  回転させる
        int _addNum =  Random.Range(-3, 4);
        m_HumanTransf.DOBlendableLocalRotateBy(new Vector3(0, 0, 360) * _addNum, 10, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(-1).SetLink(gameObject);
    }

    private void OnTriggerEnter2D(Collider2D _coll)
    {
        if (_coll.name == "PlayerWeak")
        {
            return;
        }
        // Disabled first so that no second contact in the same step can report the rescue twice.
        m_Coll.enabled = false;
        m_Parent.RcvRescue();
        Destroy(gameObject);
    }
}
