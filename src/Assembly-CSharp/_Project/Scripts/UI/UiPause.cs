/*
 * Pause-menu singleton driven by two states. None means the panel is closed or still scaling up;
 * Wait means it is open and takes button presses. Tweens use unscaled time so they run while the
 * game is paused. Resume, Replay and Quit act only in Wait and return to None before acting, so
 * extra presses are ignored. Closing hands control back to MainFlow's Gaming state once the shrink
 * tween finishes.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class UiPause : StateObjectBase<UiPause, UiPause.State> {

    // ========================================
    // シングルトン アクセサ
    public static UiPause I { get; private set; }



    [SerializeField]
    private Transform m_MainPanel = null;
    [SerializeField]
    private CanvasGroup m_DockButtonCanvas;
    
    // ========================================

	#region === STATE ===

    public enum State : int {
		/// <summary>
		/// Values are listed in the same order the state objects are added in Start.
		/// </summary>
		None = 0,
		Wait,
	}

	/// <summary>
	/// Both state classes have empty bodies and act only as markers read through IsCurrentState.
	/// </summary>
	public class StatePauseNone : State<UiPause> {
		public StatePauseNone(UiPause owner) : base(owner) {
		}
		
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

	// -----------
	public class StatePauseWait : State<UiPause> {
		public StatePauseWait(UiPause owner) : base(owner) {
		}
		
		public override void Enter() {
		}
		
		public override void Execute() {
		}
		
		public override void Exit() {
		}
	}

	#endregion



    // ========================================

    private void Awake() {
        if (I != null) {
            Destroy(gameObject);
            return;
        }
        I = this;
    }


    private void Start() {
        stateList.Add(new StatePauseNone(this));
        stateList.Add(new StatePauseWait(this));
        stateMachine = new StateMachine<UiPause>();

        // The dock button stays half-transparent and disabled until the m_TutoDock tutorial flag
        // is set; this is checked only once, at Start.
        if (!LocalDataMgr.I.m_TutorialData.m_TutoDock) {
			m_DockButtonCanvas.alpha = 0.5f;
			m_DockButtonCanvas.interactable = false;
		}

        ChangeState(State.None);
    }


    // ========================================






    // --------------------
    public void OpenPause() {
        if (!IsCurrentState(State.None)) {
            return;
        }

        SoundMgr.I.PlaySe(SeType.OpenPanel, 1f, 1f, 0f);
		// The state stays None until the scale-up finishes, so the buttons do nothing while the
		// panel is opening.
		m_MainPanel.DOScale(1f, 0.3f).SetUpdate(true).OnComplete
        (
            () => {
				ChangeState(State.Wait);
            }
        );
    }

    // --------------------
    public void ClosePanel() {
        if (!IsCurrentState(State.Wait)) {
            return;
        }

        // Switching to None before the shrink tween makes any presses during the close animation
        // no-ops.
        ChangeState(State.None);
        m_MainPanel.DOScale(0f, 0.3f).SetUpdate(true).OnComplete
        (
            () => {
                MainFlow.I.ChangeState(MainFlow.State.Gaming);
            }
        );
    }




    // --------------------
    public void PushResume() {
        if (!IsCurrentState(State.Wait)) {
            return;
        }

        // ClosePanel checks for Wait again, and that check still passes here.
        ClosePanel();
    }


    public void PushReplay() {
        if (!IsCurrentState(State.Wait)) {
            return;
        }

        // Leaving Wait first means a second press cannot call RcvRetry twice.
        ChangeState(State.None);
        MainFlow.I.RcvRetry();
    }


    public void PushQuit() {
        if (!IsCurrentState(State.Wait)) {
            return;
        }

        ChangeState(State.None);
        MainFlow.I.RcvQuitMainGame();
    }


	// ========================================



}
