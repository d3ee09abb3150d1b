/*
 * Plays a particle burst each time summed world speed reaches m_Interval while m_CanEmit is set,
 * and steps a sprite through m_SpriteArray on request.
 */
using UnityEngine;

public class RythmParticle : MonoBehaviour
{
    public bool m_CanEmit;

    [SerializeField]
    private ParticleSystem m_Particle;
    [SerializeField]
    private SpriteRenderer m_SpriteR;
    [SerializeField]
    private Sprite[] m_SpriteArray;
    //  リズムの間隔
    [SerializeField]
    private float m_Interval = 0.5f;

    private float m_Timer;
    private int m_SpriteNo;

    void Update()
    {
        if (!m_CanEmit) return;

        m_Timer += SelnobexTime.GetWorldSpeed();
        if (m_Timer >= m_Interval)
        {
            // Resetting to 0 drops any overshoot past the interval.
            m_Timer = 0f;
            m_Particle.Play();
        }
    }

    //  曲が変わったらリズムを取り直す
    public void RcvChangeMusic()
    {
        // Setting the timer to the interval makes the next emitting frame play at once.
        m_Timer = m_Interval;
    }

    public void ChangeSprite()
    {
        // m_SpriteArray must not be empty; the first call shows element 1.
        m_SpriteNo = (m_SpriteNo + 1) % m_SpriteArray.Length;
        m_SpriteR.sprite = m_SpriteArray[m_SpriteNo];
    }
}
