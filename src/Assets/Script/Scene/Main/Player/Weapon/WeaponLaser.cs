/*
 * Runs an endless laser cycle after a random start delay of up to 0.5 s. Each pass plays the shot
 * sound, stretches the beam to m_Distance over 0.3 s and holds it for m_TimeAttack. It then
 * retracts the beam over 0.2 s and waits m_Interval. SetLink ties the looping sequence to this
 * GameObject's lifetime.
 */
using UnityEngine;

using DG.Tweening;

public class WeaponLaser : MonoBehaviour 
{
    [SerializeField]
    private float m_Interval = 3f;
    [SerializeField]
    private float m_TimeAttack = 1f;

    [SerializeField]
    private float m_Distance = 30f;
    [SerializeField]
    private Transform m_LaserTransf;

	private void Start() 
    {
        float param = MainManager.I.GetValue02(WEAPON_TYPE.Laser);
        // Reach scales with GetValue02, e.g. 30 with a value of 1.2 gives 36.
        m_Distance *= param;

        // 発射開始
        DOVirtual.DelayedCall( 
            Random.Range( 0f, 0.5f ),
            () => 
            {
                ShotCycle();
            },
            true
        );
	}    

    void ShotCycle()
    {
        DOTween.Sequence()
            .OnStart( () =>
            {
            })
            .AppendCallback(() =>
            {
                MainManager.I.PlayShotSound(WEAPON_TYPE.Laser);
            })
            // レーザーのサイズ変更
            .Append(m_LaserTransf.DOScaleY(m_Distance, 0.3f))
            .SetEase(Ease.Linear)
            .Join(m_LaserTransf.DOLocalMoveY(m_Distance / 2f, 0.3f))
            .SetEase(Ease.Linear)
            // 攻撃
            .AppendInterval(m_TimeAttack)
            .Append(m_LaserTransf.DOScaleY(0f, 0.2f))
            .SetEase(Ease.Linear)
            .Join(m_LaserTransf.DOLocalMoveY(m_Distance, 0.2f))
            .SetEase(Ease.Linear)
            .AppendInterval(m_Interval)
            .SetLoops(-1).SetLink(gameObject);            
    }
}
