/*
 * Pulses a range indicator every two seconds while enabled. Each cycle plays the particle effect
 * and grows the circle sprite from 1.8 to 2.2 scale over one second. At the same time it fades the
 * sprite to 0.3 alpha and then to 0. The particle system and its stage colour are fetched on the
 * first cycle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class VoyageSensor : MonoBehaviour 
{
    ParticleSystem m_Effect;
    [SerializeField]
    SpriteRenderer m_CircleSpriteR;
    Transform m_CircleSpriteTransf;

    void OnEnable()
    {
        if(!m_CircleSpriteTransf)
        {
            m_CircleSpriteTransf = m_CircleSpriteR.transform;
        }

        StartCoroutine(EffectCycle());
    }

    IEnumerator EffectCycle()
    {
        while (true)
        {
            yield return new WaitForSeconds(2f);

            if (!m_Effect)
            {
                m_Effect = GetComponent<ParticleSystem>();
                m_Effect.startColor = StageMgr.I.GetCurrentStageData.m_PlayerColor;
            }

            m_Effect.Play();

            m_CircleSpriteTransf.localScale = Vector3.one * 1.8f;
            m_CircleSpriteTransf.DOScale( 2.2f, 1f);
            m_CircleSpriteR.DOFade(0.3f, 0.5f).OnComplete( () =>
            {
                m_CircleSpriteR.DOFade(0f, 0.5f);
            });
        }
    }
}
