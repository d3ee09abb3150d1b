/*
 * Fires a short-range blast on a loop. Each time the component is enabled, a random delay of up to
 * 0.5 s starts a coroutine that calls Shot every m_Interval seconds. Shot plays the particle
 * effect and the sound and turns the hit collider on for 0.1 s. Start scales the effect by
 * GetValue02.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using DG.Tweening;
public class WeaponShotGun : MonoBehaviour 
{
    [SerializeField]
    private ParticleSystem m_Effect;
    [SerializeField]
    private Collider2D m_Coll;

    [SerializeField]
    private float m_Interval = 3f;

    private Vector3 m_BaseSize = Vector3.zero;

    void Start()
    {
        if(m_BaseSize == Vector3.zero)
        {
            m_BaseSize = m_Effect.transform.localScale;
        }

        float param = MainManager.I.GetValue02(WEAPON_TYPE.ShotGun);
        m_Effect.transform.localScale = m_BaseSize * param;
    }

    void OnEnable()
    {
        DOVirtual.DelayedCall(
            Random.Range(0f, 0.5f),
            () =>
            {
                StartCoroutine(ShotCycle());
            },
            true
        ).SetUpdate(false);
    }

    IEnumerator ShotCycle()
    {
        while(true)
        {
            // The wait comes first, so the first blast fires m_Interval after the coroutine
            // starts.
            yield return new WaitForSeconds(m_Interval);

            Shot();
        }
    }

    void Shot()
    {
        m_Effect.Play();
        MainManager.I.PlayShotSound(WEAPON_TYPE.ShotGun);

        m_Coll.enabled = true;

        DOVirtual.DelayedCall(
            0.1f,
            () =>
            {
                m_Coll.enabled = false;
            },
            true
        ).SetUpdate(false);
    }
}
