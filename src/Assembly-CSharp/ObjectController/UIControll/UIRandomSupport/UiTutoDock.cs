/*
 * Shows the dock tutorial window and records that the player has seen it. OpenPanel enters Dock,
 * whose Enter activates m_TutoDockObj and whose Exit deactivates it, so the window's visibility
 * follows the state. PushOk sets the tutorial flag and saves it the first time. It then calls
 * ClosePanel, which returns to None, activates m_FirstRecommendObj and hands control back to
 * DockFlow.
 */
using UnityEngine;
using UnityEngine.UI;


public class UiTutoDock : StateObjectBase<UiTutoDock, UiTutoDock.State>
{
    [SerializeField]
    private GameObject m_TutoDockObj;
    [SerializeField]
    private GameObject m_FirstRecommendObj;



    // シングルトンパターン
    public static UiTutoDock I { get; private set; } = default;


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
        this.stateList.Add(new StateTutoDockNone(this));

        // 待機中
        this.stateList.Add(new StateTutoDock(this));

        this.stateMachine = new StateMachine<UiTutoDock>();

        // いったんNoneに設定
        this.ChangeState(State.None);
    }

    /// <summary>
    /// Unlike PushOk, this has no state guard.
    /// </summary>
    public void OpenPanel()
    {
        this.ChangeState(State.Dock);
    }

    public void ClosePanel()
    {
        this.ChangeState(State.None);
        m_FirstRecommendObj.SetActive(true);
        DockFlow.I.ChangeState(DockFlow.State.Wait);
    }

    public void PushOk()
    {
        // Presses while the window is closed are ignored.
        if (IsCurrentState(State.None)) return;

        // 効果音
        SoundMgr.I.PlaySe(SeType.Button_Act);

        // Saves only when the flag changes, so later presses don't write the tutorial data again.
        if (!LocalDataMgr.I.m_TutorialData.m_TutoDock)
        {
            LocalDataMgr.I.m_TutorialData.m_TutoDock = true;
            LocalDataMgr.I.Save(LOCAL_DATA.TutorialData);
        }

        if (IsCurrentState(State.Dock))
        {
            ClosePanel();
            return;
        }
    }



    public class StateTutoDockNone : State<UiTutoDock>
    {
        public StateTutoDockNone(UiTutoDock owner) : base(owner) { }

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

    public class StateTutoDock : State<UiTutoDock>
    {
        public StateTutoDock(UiTutoDock owner) : base(owner) { }

        public override void Enter()
        {
            Owner.m_TutoDockObj.SetActive(true);
        }

        public override void Execute()
        {
           
        }

        public override void Exit()
        {
            Owner.m_TutoDockObj.SetActive(false);
        }
    }

    public enum State
    {
        None,
        Dock,
    }

}
