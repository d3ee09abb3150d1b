/*
 * Singleton audio player kept across scenes. Sound effects go round-robin through a fixed set of
 * sources, each clip picked by its SeType value. The BGM volume is the user volume times a fade
 * factor, and only one coroutine at a time moves that factor. User volumes start from PlayerPrefs,
 * 80 by default, and only SaveSoundSetting writes them back.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class SoundMgr : MonoBehaviour
{
    [SerializeField] private AudioSource m_BgmSource;
    [SerializeField] private AudioSource[] m_SeSources;
    // SeTypeの順に一つずつ
    [SerializeField] private AudioClip[] m_SeClips;

    public int m_BgmUserVol;
    public int m_SeUserVol;

    float m_BgmFade = 1f;
    int m_SeIndex = 0;
    Coroutine m_FadeCoroutine;

    public static SoundMgr I { get; private set; }

    private void Awake()
    {
        if (I != null)
        {
            Destroy(gameObject);
            return;
        }
        I = this;
        DontDestroyOnLoad(gameObject);

        m_BgmUserVol = PlayerPrefs.GetInt("BgmUserVol", 80);
        m_SeUserVol = PlayerPrefs.GetInt("SeUserVol", 80);
    }

    /// <summary>
    /// A delay reschedules the same call without one. Each play takes the next source, so with 8
    /// sources the ninth call restarts source 0; volume 1 at user volume 80 gives 0.8.
    /// </summary>
    public void PlaySe(SeType _type, float _vol = 1f, float _pitch = 1f, float _delay = 0f)
    {
        if (_delay > 0f)
        {
            DOVirtual.DelayedCall(_delay, () => PlaySe(_type, _vol, _pitch));
            return;
        }

        AudioSource _source = m_SeSources[m_SeIndex];
        m_SeIndex = (m_SeIndex + 1) % m_SeSources.Length;
        _source.clip = m_SeClips[(int)_type];
        _source.volume = _vol * m_SeUserVol / 100f;
        _source.pitch = _pitch;
        _source.Play();
    }

    public void PlayBgm(BgmType _type)
    {
        // Stopping a running fade first keeps a pending StopBgm from stopping the new clip.
        StopFade();
        m_BgmSource.clip = Resources.Load<AudioClip>(SoundDefine.GetBgmPath(_type));
        SetBgmFade(1f);
        m_BgmSource.Play();
    }

    public void StopBgm(float _fadeTime = 0f)
    {
        StartFade(0f, _fadeTime, true);
    }

    public void FadeVolOffBgmAndEnv(float _vol, float _time)
    {
        StartFade(_vol, _time, false);
    }

    public void FadeRePlayBgmAndEnv(float _time)
    {
        StartFade(1f, _time, false);
    }

    /// <summary>
    /// Reapplies the current fade so the change is heard at once: user 80 at fade 0.5 gives 0.4.
    /// </summary>
    public void ChangedBgmVolByUser(int _vol)
    {
        m_BgmUserVol = _vol;
        SetBgmFade(m_BgmFade);
    }

    public void ChangedSeVolByUser(int _vol)
    {
        // Only later PlaySe calls use the new value; sounds already playing keep theirs.
        m_SeUserVol = _vol;
    }

    public void SaveSoundSetting()
    {
        PlayerPrefs.SetInt("BgmUserVol", m_BgmUserVol);
        PlayerPrefs.SetInt("SeUserVol", m_SeUserVol);
        PlayerPrefs.Save();
    }

    void SetBgmFade(float _fade)
    {
        m_BgmFade = _fade;
        m_BgmSource.volume = m_BgmUserVol / 100f * m_BgmFade;
    }

    void StartFade(float _to, float _time, bool _stop)
    {
        // Only one fade may drive m_BgmFade, so the previous one is stopped first.
        StopFade();
        m_FadeCoroutine = StartCoroutine(FadeBgm(_to, _time, _stop));
    }

    void StopFade()
    {
        if (m_FadeCoroutine != null)
        {
            StopCoroutine(m_FadeCoroutine);
        }
    }

    // ポーズ中もフェードする
    IEnumerator FadeBgm(float _to, float _time, bool _stop)
    {
        float _from = m_BgmFade;
        // Lerps from the factor at the start: 1 to 0 over 2 s is 0.5 after 1 s; a zero time skips
        // the loop and sets the target at once.
        for (float _t = 0f; _t < _time; _t += Time.unscaledDeltaTime)
        {
            SetBgmFade(Mathf.Lerp(_from, _to, _t / _time));
            yield return null;
        }
        SetBgmFade(_to);
        if (_stop)
        {
            m_BgmSource.Stop();
        }
    }

    public AudioSource CurrentBgmSource { get { return m_BgmSource; } }
}
