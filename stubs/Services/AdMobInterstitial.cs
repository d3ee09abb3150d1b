// Stand-in for the AdMob interstitial-ad service. Plain: no ad is shown; Show prints a line and
// calls the closed callback at once.
using System;
using UnityEngine;

public class AdMobInterstitial : MonoBehaviour
{
    public static AdMobInterstitial I { get; private set; }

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

    public void Show(Action _closed)
    {
        Debug.Log("[Ad] interstitial ad shown and closed");
        _closed();
    }
}
