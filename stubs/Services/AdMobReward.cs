// Stand-in for the AdMob rewarded-video service. Plain: no ad is loaded or shown; an ad is always
// ready, and Show "plays" the video at once: it prints a line, calls the reward callback, then the
// end handler. A test can set EndWithoutReward: the video then ends unrewarded (failed, then the end handler).
using System;
using UnityEngine;

public class AdMobReward : MonoBehaviour
{
    // テストだけが立てる
    public static bool EndWithoutReward = false;

    Action m_EndRewardedHandler;

    public static AdMobReward I { get; private set; }

    private void Awake()
    {
        if (I != null)
        {
            Destroy(gameObject);
            return;
        }
        I = this;
        DontDestroyOnLoad(gameObject);
    }

    public void SetEndRewardedHandler(Action _handler)
    {
        m_EndRewardedHandler = _handler;
    }

    public bool CheckLoadAd()
    {
        return true;
    }

    public void Show(Action _rewarded, Action _failed = null)
    {
        if (EndWithoutReward)
        {
            Debug.Log("[Ad] rewarded video closed before the end: no reward");
            _failed?.Invoke();
        }
        else
        {
            Debug.Log("[Ad] rewarded video played");
            _rewarded();
        }
        m_EndRewardedHandler();
    }
}
