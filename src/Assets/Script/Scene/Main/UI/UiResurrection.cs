/*
 * Shows a panel that offers a choice: watch a reward ad and resume, or go to the result screen.
 * OpenPanel scales the panel in from None and enters Wait only when the animation finishes, and
 * the buttons act only in Wait. ClosePanel returns to None at once and scales the panel out. When
 * that finishes, it either resumes through MainManager.AfterWatchAdComeBack or moves MainFlow to
 * Result.
 */
using UnityEngine;
using DG.Tweening;

public class UiResurrection : StateObjectBase<UiResurrection, UiResurrection.State>
{

    #region ▦ Define ▦   
    public enum State
    {
        None,           // なし
        Wait,           // 課金選択ウェイト
    }
    #endregion

    #region ▦ Variable ▦   

    [SerializeField]
    private Transform m_MainPanel;

    #endregion

    #region ▦ Accessor ▦   

    public static UiResurrection I
    {
        get;
        private set;
    }

    #endregion

    #region ▦ General method ▦

    void Awake ()
    {
        if ( UiResurrection.I != null )
        {
            Destroy( gameObject );
            return;
        }
        UiResurrection.I = this;
    }

    void Start () 
    {
		//--------------------------------
		// ステートリスト作成
		//--------------------------------
		stateList.Add( new StateResurrectionNone( this ) );
        stateList.Add( new StateResurrectionWait( this ) );

        // ステートマシン初期化
        stateMachine = new StateMachine<UiResurrection>();
		ChangeState( State.None );

	}

    public void OpenPanel()
    {
        // The panel opens only from None, and Wait is entered only when the 0.3 s scale-in
        // completes, so the buttons stay inert during the animation.
        if (!IsCurrentState(State.None)) return;

        SoundMgr.I.PlaySe(SeType.OpenPanel, 1f, 1f, 0f);

        // SetUpdate(true) runs the tween on unscaled time, so it plays even when the time scale is
        // 0.
        m_MainPanel.DOScale(1f, 0.3f).SetUpdate(true).OnComplete(() =>
        {
            ChangeState(State.Wait);
        });
    }

    public void ClosePanel(bool _resurrect)
    {
        if (!IsCurrentState(State.Wait)) return;

        // The state returns to None before the scale-out, so a second press during the animation
        // is ignored.
        ChangeState(State.None);

        m_MainPanel.DOScale(0f, 0.3f).SetUpdate(true).OnComplete(() =>
        {
            // The chosen outcome runs only after the panel has fully shrunk.
            if(_resurrect)
            {
                MainManager.I.AfterWatchAdComeBack();
            }
            else
            {
                MainFlow.I.ChangeState(MainFlow.State.Result);
            }
        });
    }

    public void PushNoAd()
    {
        if (!IsCurrentState(State.Wait)) return;
        ClosePanel(false);
    }

    public void PushWatchAd()
    {
        if (!IsCurrentState(State.Wait)) return;
        
        // If no ad is ready, the press does nothing and the panel stays open in Wait.
        if ( AdMobReward.I.CheckLoadAd() )
        {
            FuncRessurect();
        }
        else
        {
        }
    }

    private void FuncRessurect()
    {
        // The flag is set on MainManager before the close, and the resume call follows only after
        // the scale-out.
        MainManager.I.m_ShowRewardAd = true;

        // Makes sure the state is Wait, which ClosePanel requires before it will act.
        ChangeState(State.Wait);
        ClosePanel(true);
    }

    #endregion

    #region ▽ StateResurrectionNone

    /// <summary>
    /// Empty state: the panel is closed or closing and takes no input.
    /// </summary>
    public class StateResurrectionNone : State<UiResurrection>
    {
        public StateResurrectionNone(UiResurrection owner) : base(owner) { }

        // ステート開始
        public override void Enter()
        {
        }

        // 毎フレーム実行
        public override void Execute()
        {
        }

        // ステート終了
        public override void Exit()
        {
        }
    }
    #endregion

    #region ▽ StateResurrectionWait
    /// <summary>
    /// Empty state: it only marks that the panel is fully open and the buttons are active.
    /// </summary>
    public class StateResurrectionWait : State<UiResurrection>
    {
        public StateResurrectionWait(UiResurrection owner) : base(owner) { }

        // ステート開始
        public override void Enter()
        {
        }

        // 毎フレーム実行
        public override void Execute()
        {
        }

        // ステート終了
        public override void Exit()
        {
        }
    }
    #endregion

}
