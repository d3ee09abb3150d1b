/*
 * Runs the panel where the player watches a rewarded ad to get a randomly chosen support module
 * for the ship. OpenPanel scales the panel in and moves from None to Wait. PushWatch moves to
 * Watching and hands two callbacks to AdMobReward. When the ad ends, AfterWatchedVideo either
 * grants the module through FuncGetSupport or reports failure, and both paths return to Wait.
 * ClosePanel shrinks the panel and hands control back to DockFlow, and because the nested states
 * have empty bodies, the current State only acts as a gate at the top of each public method.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


public class UiRandomSupport : StateObjectBase<UiRandomSupport, UiRandomSupport.State>
{
    [SerializeField]
    private Transform m_MainPanel;
    [SerializeField]
    private Image m_CancelImage;
    [SerializeField]
    private Text m_SupportText;
    [SerializeField]
    private GameObject m_WatchButtonObj;
    [SerializeField]
    private GameObject m_DetailTextObj;
    [SerializeField]
    private Text m_ResultText;
    /// <summary>
    /// Set by RcvGetReaward, the reward callback given to Show, and read by AfterWatchedVideo to
    /// choose between granting the module and showing the failure message.
    /// </summary>
    private bool m_GetReawrd;



    // シングルトンパターン
    public static UiRandomSupport I { get; private set; } = default;


    /// <summary>
    /// Keeps the first instance as I; any later copy destroys its own GameObject and returns before
    /// it can overwrite I.
    /// </summary>
    private void Awake()
    {
        if (I != default)
        {
            Destroy(this.gameObject);
            return;
        }
        I = this;
    }

    // Use this for initialization
    void Start()
    {
        // 待機中
        this.stateList.Add(new StateRandomSupportNone(this));

        // 待機中
        this.stateList.Add(new StateRandomSupportWait(this));

        // 視聴中
        this.stateList.Add(new StateRandomSupportWatching(this));

        // The machine is built after every state is in stateList and before the first ChangeState,
        // so None is entered with all states registered.
        this.stateMachine = new StateMachine<UiRandomSupport>();

        // Fills the support label once at startup; FuncGetSupport refreshes it after a new module
        // is set.
        ChangeSupportText();

        // いったんNoneに設定
        this.ChangeState(State.None);
    }


    public void OpenPanel()
    {
        // Taps are ignored while the panel is in Wait or Watching.
        if (!this.IsCurrentState(State.None)) return;

        // Only one support can be held: if one is already set, the panel never opens and DockFlow
        // goes straight back to Wait.
        if(GameArchive.I.CurrentSupport != RANDOM_SUPPORT.None)
        {
            // 対応機能を設置済み
            SoundMgr.I.PlaySe(SeType.Button_NoAct);
            DockFlow.I.ChangeState(DockFlow.State.Wait);
            return;
        }

        // 効果音
        SoundMgr.I.PlaySe(SeType.OpenPanel);

        // Resets the contents left by an earlier grant: the description is shown and the result
        // text hidden.
        m_DetailTextObj.SetActive(true);
        m_ResultText.gameObject.SetActive(false);
        // SetUpdate(true) runs the tween on unscaled time, so it plays even when Time.timeScale is
        // 0. The cancel image and the Wait state are turned on only when it completes, so Watch
        // and Close do nothing mid-animation.
        m_MainPanel.DOScale(1f, 0.3f).SetUpdate(true).OnComplete(() =>
        {
            m_CancelImage.raycastTarget = true;
            m_CancelImage.enabled = true;
            this.ChangeState(State.Wait);
        });
    }


    public void ClosePanel()
    {
        if (!this.IsCurrentState(State.Wait)) return;
        // State drops to None before the shrink starts, so Watch and Close are ignored during the
        // closing tween.
        this.ChangeState(State.None);
        // 効果音
        SoundMgr.I.PlaySe(SeType.Button_Cancel);
        m_CancelImage.raycastTarget = false;
        m_CancelImage.enabled = false;

        m_MainPanel.DOScale(0f, 0.3f).SetUpdate(true).OnComplete(() =>
        {
            // DockFlow regains control only after the panel has fully shrunk.
            DockFlow.I.ChangeState(DockFlow.State.Wait);
        });
    }

    private void ChangeSupportText()
    {
        m_SupportText.text = CommonDefine.GetRandomSupportLog();
    }


    public void PushWatch()
    {
        if (!IsCurrentState(State.Wait)) return;

        // 効果音
        SoundMgr.I.PlaySe(SeType.Button_Act);
        // Entering Watching before the ad shows blocks ClosePanel and PushWatch while the ad
        // plays.
        ChangeState(State.Watching);
        // CallBackReward is registered as the end handler and RcvGetReaward is passed to Show; the
        // flag that RcvGetReaward sets is what AfterWatchedVideo later checks.
        AdMobReward.I.SetEndRewardedHandler(CallBackReward);
        AdMobReward.I.Show(RcvGetReaward);
    }

    public void RcvGetReaward()
    {
        m_GetReawrd = true;
    }

    public void AfterWatchedVideo()
    {
        if (m_GetReawrd)
        {
            FuncGetSupport();
            return;
        }

        // Without the reward, a localized message goes to the common dialog and the state returns
        // to Wait, so the player can press Watch again.
        string t_log = string.Empty;
        if(GameArchive.I.RegionCode == REGION.JAPANESE)
        {
            t_log = "報酬を受け取れませんでした。";
        }
        else
        {
            t_log = "Could not receive the rewards.";
        }
        CommonDialog.I.AddText(t_log);
        ChangeState(State.Wait);
    }

    public void CallBackReward()
    {
        // Defers AfterWatchedVideo to a coroutine instead of running it inside the ad callback.
        StartCoroutine(DelayAfterReward());
    }

    System.Collections.IEnumerator DelayAfterReward()
    {
        // Waits one frame before reading m_GetReawrd and changing the UI.
        yield return null;
        AfterWatchedVideo();
    }

    void FuncGetSupport()
    {
        // 効果音
        SoundMgr.I.PlaySe(SeType.BuyUpgrade);

        // Random.Range with int bounds excludes the upper bound, so the pick runs from 1 to
        // length-1. With four enum values it returns 1, 2 or 3, and value 0 is never drawn.
        var t_len = System.Enum.GetValues(typeof(RANDOM_SUPPORT)).Length;
        var t_randomVal = UnityEngine.Random.Range(1, t_len);
        // Hides the watch button and description so the result text takes their place.
        m_WatchButtonObj.SetActive(false);
        GameArchive.I.SetRandomSupport(t_randomVal);
        // Refreshes the label after SetRandomSupport so it names the new module.
        ChangeSupportText();
        m_DetailTextObj.SetActive(false);

        string t_log = string.Empty;
        if (GameArchive.I.RegionIsJapan())
        {
            t_log = "船体に" + CommonDefine.GetRandomSupportLog() + "モジュールを設置！\n\n" +
                CommonDefine.GetRandomSupportDetailLog();
        }
        else
        {
            t_log = "Attached" + CommonDefine.GetRandomSupportLog() + " module to your ship!\n\n" +
                CommonDefine.GetRandomSupportDetailLog();
        }

        m_ResultText.text = t_log;
        m_ResultText.gameObject.SetActive(true);
        // Back to Wait so the player can close the panel; OpenPanel will refuse to reopen it while
        // this support stays set.
        this.ChangeState(State.Wait);
    }



    /// <summary>
    /// The three state classes only satisfy the state machine; their Enter, Execute and Exit do
    /// nothing.
    /// </summary>
    public class StateRandomSupportNone : State<UiRandomSupport>
    {
        public StateRandomSupportNone(UiRandomSupport owner) : base(owner) { }

        public override void Enter()
        {
        }

        public override void Execute()
        {
            return;
        }

        public override void Exit()
        {
        }
    }

    public class StateRandomSupportWait : State<UiRandomSupport>
    {
        public StateRandomSupportWait(UiRandomSupport owner) : base(owner) { }

        public override void Enter()
        {
        }

        public override void Execute()
        {

        }

        public override void Exit()
        {
        }
    }

    public class StateRandomSupportWatching : State<UiRandomSupport>
    {
        public StateRandomSupportWatching(UiRandomSupport owner) : base(owner) { }

        public override void Enter()
        {
           
        }

        public override void Execute()
        {
            
        }

        public override void Exit()
        {
        }
    }

    public enum State
    {
        None,
        Wait,
        Watching,
    }

}
