/*
 * Shows a dock gift worth some cash, paid out after a rewarded ad. SetGift shows or hides it.
 * Touching it starts the ad and moves the dock flow to WatchAd. RcvGetReaward records that the
 * reward was earned. The ad's end handler reaches AfterWatchedVideo one frame later, which either
 * grants the cash or shows a failure dialog, then returns the flow to Wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GiftObj : MonoBehaviour
{
    [SerializeField]
    GameObject m_GiftObj = null;

    [SerializeField]
    GameObject m_GiftUi = null;

    [SerializeField]
    Text m_CahText = null;

    [SerializeField]
    Collider2D m_Coll = null;


    /// <summary>
    /// Set only by the ad's reward callback and read when the ad ends.
    /// </summary>
    bool m_GetReawrd = false;



    public static GiftObj I { get; private set; }

    int m_Value = 0;

    private void Awake()
    {
        if (I != null)
        {
            Destroy(this.gameObject);
            return;
        }

        I = this;
    }


    public void SetGift(bool _visible, int _value)
    {
        if (_visible)
        {
            m_Value = _value;
            m_GiftObj.SetActive(true);
            m_GiftUi.SetActive(true);
            m_Coll.enabled = true;
            m_CahText.text = "x" + _value;
        }
        else
        {
            m_Coll.enabled = false;
            m_GiftObj.SetActive(false);
            m_GiftUi.SetActive(false);
        }
    }


    private void OnTriggerEnter2D()
    {
        AdMobReward.I.SetEndRewardedHandler(CallBackReward);
        AdMobReward.I.Show(RcvGetReaward, null);

        DockFlow.I.ChangeState(DockFlow.State.WatchAd);
    }


    public void RcvGetReaward()
    {
        m_GetReawrd = true;
    }


    public void AfterWatchedVideo()
    {
        if (m_GetReawrd)
        {
            FuncGetCash();
        }
        else
        {
            // やらないっぽいので、終了処理する
            SoundMgr.I.PlaySe(SeType.Button_NoAct);

            string _message = string.Empty;
            if(GameArchive.I.RegionCode == REGION.JAPANESE)
            {
                _message = "報酬を受け取れませんでした。";
            }
            else
            {
                _message = "Could not receive the rewards.";
            }

            CommonDialog.I.AddText(_message);

            DockFlow.I.ChangeState(DockFlow.State.Wait);
        }


    }

    public void CallBackReward()
    {
        StartCoroutine(DelayAfterReward());
    }

    /// <summary>
    /// The one-frame wait moves the reward check out of the ad's end callback into a coroutine step
    /// on this object.
    /// </summary>
    IEnumerator DelayAfterReward()
    {
        yield return null;

        AfterWatchedVideo();
    }

    void FuncGetCash()
    {
        // もらえる処理
        UiMainPlayerLog.I.SetLog("+" + m_Value + " Cash!");
        m_Coll.enabled = false;


        SoundMgr.I.PlaySe(SeType.Rescue);
        GameArchive.I.GetLostCash(m_Value);

        DockFlow.I.UpdateCashText();
        UiUpgrade.I.SetAllSetter();

        m_GiftObj.SetActive(false);
        m_GiftUi.SetActive(false);

        // Clearing m_HaveGift and counting the gift before saving records that this gift has been
        // claimed.
        LocalDataMgr.I.m_GameData.m_HaveGift = false;
        LocalDataMgr.I.m_GameData.m_CountGift = LocalDataMgr.I.m_GameData.m_CountGift + 1;
        LocalDataMgr.I.Save(LOCAL_DATA.GameData);

        DockFlow.I.ChangeState(DockFlow.State.Wait);
    }

}
