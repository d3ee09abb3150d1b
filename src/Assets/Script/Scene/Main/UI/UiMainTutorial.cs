/*
 * Drives the in-game tutorial panels as a state machine with one state per panel. Start registers
 * one state object per State value, in enum order, and enters None. OpenPanel jumps to a given
 * panel; each state shows its object on Enter and hides it on Exit. PushOk steps the main tutorial
 * from Main to Control to StageObj. Finishing StageObj, Rescue or Treasure records that tutorial
 * as seen, saves it, returns to None and switches MainFlow to Gaming. A single instance is reached
 * through the static I.
 */
using UnityEngine;

public class UiMainTutorial : StateObjectBase<UiMainTutorial, UiMainTutorial.State>
{

    #region ▦ Define ▦   
    /// <summary>
    /// Each value has one state class added to stateList in Start, in this same order.
    /// </summary>
    public enum State
    {
        None,              // なし
        Main,
        Control,
        StageObj,
        Rescue,           // 救出
        Treasure          // 宝箱
    }
    #endregion

    #region ▦ Variable ▦   

    /// <summary>
    /// Shown only while in State.Main.
    /// </summary>
    [SerializeField]
    private GameObject m_TutoMainObj;

    /// <summary>
    /// Shown only while in State.Control.
    /// </summary>
    [SerializeField]
    private GameObject m_TutoControlObj;

    /// <summary>
    /// Shown only while in State.StageObj, the last page of the main tutorial.
    /// </summary>
    [SerializeField]
    private GameObject m_TutoStageObj;   // ステージオブジェ

    /// <summary>
    /// Shown only while in State.Rescue.
    /// </summary>
    [SerializeField]
    private GameObject m_TutoRescue;          // 救出

    /// <summary>
    /// Shown only while in State.Treasure.
    /// </summary>
    [SerializeField]
    private GameObject m_TutoTreasure;          // 宝箱

    #endregion

    #region ▦ Accessor ▦   

    /// <summary>
    /// Set by the first instance's Awake; later instances destroy themselves and leave it
    /// unchanged.
    /// </summary>
    public static UiMainTutorial I
    {
        get;
        private set;
    }

    #endregion

    #region ▦ General method ▦

    void Awake ()
    {
        if ( UiMainTutorial.I != null )
        {
            Destroy( gameObject );
            return;
        }
        UiMainTutorial.I = this;
    }

    void Start () 
    {
		//--------------------------------
		// ステートリスト作成
		//--------------------------------
		stateList.Add( new StateTutoMainNone( this ) );
        stateList.Add(new StateTutoMain(this));
        stateList.Add(new StateTutoControl(this));
        stateList.Add(new StateTutoStageObj(this));
        stateList.Add(new StateTutoRescue(this));
        stateList.Add(new StateTutoTreasure(this));

        // ステートマシン初期化
        stateMachine = new StateMachine<UiMainTutorial>();
		// Starts with no panel visible, since the None state shows nothing.
		ChangeState( State.None );

	}

	/// <summary>
	/// Switches directly to any state; opening State.Main begins the three-page main tutorial that
	/// PushOk advances.
	/// </summary>
	public void OpenPanel(State _state)
	{
        ChangeState(_state);
    }

    /// <summary>
    /// Leaves every panel state and resumes play by switching MainFlow to Gaming. PushOk calls this
    /// after the last page of each tutorial.
    /// </summary>
    public void ClosePanel()
    {
        ChangeState(State.None);
        // ゲーム開始
        MainFlow.I.ChangeState(MainFlow.State.Gaming);
    }

    //********************************************************************************
    // 説明文はOKが押されたら消す
    //********************************************************************************
    public void PushOk()
    {
        // With no panel open, the button does nothing and plays no sound.
        if (IsCurrentState(State.None)) return;

        SoundMgr.I.PlaySe(SeType.Button_Act, 1f, 1f, 0f);

        // Main and Control only move on to the next page; nothing is saved until the last page.
        if (IsCurrentState(State.Main))
        {
            ChangeState(State.Control);
        }
        else if (IsCurrentState(State.Control))
        {
            ChangeState(State.StageObj);
        }
        else if (IsCurrentState(State.StageObj))
        {
            // The main tutorial is marked as seen only after its third page, StageObj, and the
            // flag is saved before play resumes.
            LocalDataMgr.I.m_TutorialData.m_TutoMain = true;
            LocalDataMgr.I.Save(LOCAL_DATA.TutorialData);
            ClosePanel();
        }
        else if (IsCurrentState(State.Rescue))
        {
            // Rescue is a single page, so one press marks it as seen, saves it and closes.
            LocalDataMgr.I.m_TutorialData.m_TutoRescue = true;
            LocalDataMgr.I.Save(LOCAL_DATA.TutorialData);
            ClosePanel();
        }
        else if (IsCurrentState(State.Treasure))
        {
            // Treasure is likewise a single page that is marked as seen and saved on the first
            // press.
            LocalDataMgr.I.m_TutorialData.m_TutoTreasure = true;
            LocalDataMgr.I.Save(LOCAL_DATA.TutorialData);
            ClosePanel();
        }
    }

    #endregion

    #region ▽ StateTutoMainNone

    /// <summary>
    /// An empty state: while in None, no tutorial panel is shown and PushOk is ignored.
    /// </summary>
    public class StateTutoMainNone : State<UiMainTutorial>
    {
        public StateTutoMainNone(UiMainTutorial owner) : base(owner) { }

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

    #region ▽ StateTutoMain
    /// <summary>
    /// Keeps m_TutoMainObj visible for exactly as long as the machine stays in State.Main.
    /// </summary>
    public class StateTutoMain : State<UiMainTutorial>
    {
        public StateTutoMain(UiMainTutorial owner) : base(owner) { }

        // ステート開始
        public override void Enter()
        {
            Owner.m_TutoMainObj.SetActive(true);
        }

        // 毎フレーム実行
        public override void Execute()
        {
        }

        // ステート終了
        public override void Exit()
        {
            Owner.m_TutoMainObj.SetActive(false);
        }
    }
    #endregion

    #region ▽ StateTutoControl
    /// <summary>
    /// Keeps m_TutoControlObj visible only while in State.Control.
    /// </summary>
    public class StateTutoControl : State<UiMainTutorial>
    {
        public StateTutoControl(UiMainTutorial owner) : base(owner) { }

        // ステート開始
        public override void Enter()
        {
            Owner.m_TutoControlObj.SetActive(true);
        }

        // 毎フレーム実行
        public override void Execute()
        {
        }

        // ステート終了
        public override void Exit()
        {
            Owner.m_TutoControlObj.SetActive(false);
        }
    }
    #endregion


    #region ▽ StateTutoStageObj
    /// <summary>
    /// Keeps m_TutoStageObj visible only while in State.StageObj.
    /// </summary>
    public class StateTutoStageObj : State<UiMainTutorial>
    {
        public StateTutoStageObj(UiMainTutorial owner) : base(owner) { }

        // ステート開始
        public override void Enter()
        {
            Owner.m_TutoStageObj.SetActive(true);
        }

        // 毎フレーム実行
        public override void Execute()
        {
        }

        // ステート終了
        public override void Exit()
        {
            Owner.m_TutoStageObj.SetActive(false);
        }
    }
    #endregion

    #region ▽ StateTutoRescue
    /// <summary>
    /// Keeps m_TutoRescue visible only while in State.Rescue.
    /// </summary>
    public class StateTutoRescue : State<UiMainTutorial>
    {
        public StateTutoRescue(UiMainTutorial owner) : base(owner) { }

        // ステート開始
        public override void Enter()
        {
            Owner.m_TutoRescue.SetActive(true);
        }

        // 毎フレーム実行
        public override void Execute()
        {
        }

        // ステート終了
        public override void Exit()
        {
            Owner.m_TutoRescue.SetActive(false);
        }
    }
    #endregion

    #region ▽ StateTutoTreasure
    /// <summary>
    /// Keeps m_TutoTreasure visible only while in State.Treasure.
    /// </summary>
    public class StateTutoTreasure : State<UiMainTutorial>
    {
        public StateTutoTreasure(UiMainTutorial owner) : base(owner) { }

        // ステート開始
        public override void Enter()
        {
            Owner.m_TutoTreasure.SetActive(true);
        }

        // 毎フレーム実行
        public override void Execute()
        {
        }

        // ステート終了
        public override void Exit()
        {
            Owner.m_TutoTreasure.SetActive(false);
        }
    }
    #endregion

}
