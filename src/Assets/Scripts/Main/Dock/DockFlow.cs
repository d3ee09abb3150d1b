/*
 * Runs the dock scene as a state machine. Awake keeps a single instance in I, and Start registers
 * one state object per State member and prepares the scene. Start applies the current palette's
 * colours, shows the high score and cash, plays one of three dock tracks at random and sets up the
 * gift. It then enters Tutorial while the dock tutorial flag is unset, and Wait otherwise. Every
 * public Rcv and Push method acts only in Wait, so calls made in any other state are ignored.
 */
using UnityEngine;
using UnityEngine.UI;

public class DockFlow : StateObjectBase<DockFlow, DockFlow.State>
{
	public enum State
	{
		None,
		Init,
		Wait,
		UpGrade,
		GoOut,
		Setting,
		RandomSupport,
		Tutorial,
		WatchAd,
	}

	//////////////////////////////////////////////////
	//  static field
	//////////////////////////////////////////////////
	public static DockFlow I { get; private set; }

	[SerializeField]
	private Text m_CashText;

	[SerializeField]
	private Text m_HighscoreText;

	[SerializeField]
	private Material m_WeaponMaterial;

	[SerializeField]
	private Material m_BulletMaterial;

	[SerializeField]
	private SpriteRenderer m_DockBaseSpriteR;

	[SerializeField]
	private MultiTouchReciever m_Touch;

	[SerializeField]
	private TouchController m_LeftTouch;

	[SerializeField]
	private TouchController m_RightTouch;

	//////////////////////////////////////////////////
	//  Unity Method
	//////////////////////////////////////////////////
	void Awake()
	{
		if ( I != null )
		{
			Destroy( gameObject );
			return;
		}
		I = this;
	}

	void Start ()
	{
		SelnobexTime.SetTimeScale ( 1f );
		// States are added in the same order as the State enum declares them.
		stateList.Add( new StateDockNone( this ) );
		stateList.Add( new StateDockInit( this ) );
		stateList.Add( new StateDockWait( this ) );
		stateList.Add( new StateDockUpGrade( this ) );
		stateList.Add( new StateDockGoOut( this ) );
		stateList.Add( new StateDockSetting( this ) );
		stateList.Add( new StateDockRandomSupport( this ) );
		stateList.Add( new StateDockTutorial( this ) );
		stateList.Add( new StateDockWatchAd( this ) );

		stateMachine = new StateMachine<DockFlow>();
		m_WeaponMaterial.color = GameArchive.I.m_PaletteArray [LocalDataMgr.I.m_GameData.m_CurrentPaletteNo].m_PlayerColor;
		m_BulletMaterial.color = GameArchive.I.m_PaletteArray [LocalDataMgr.I.m_GameData.m_CurrentPaletteNo].m_PlayerColor;
		m_DockBaseSpriteR.color = GameArchive.I.m_PaletteArray [LocalDataMgr.I.m_GameData.m_CurrentPaletteNo].m_GroundColor;
		m_HighscoreText.text = LocalDataMgr.I.m_RankingData.Highscore.ToString();
		UpdateCashText();
		// With int arguments Random.Range excludes 3, so 0, 1 and 2 each pick a dock track with
		// equal chance, and this value never reaches the default label.
		int _value = Random.Range ( 0, 3);
		switch ( _value )
		{
			case 0:
			default:
				SoundMgr.I.PlayBgm ( BgmType.InDock01 );
				break;
			case 1:
				SoundMgr.I.PlayBgm ( BgmType.InDock02 );
				break;
			case 2:
				SoundMgr.I.PlayBgm ( BgmType.InDock03 );
				break;
		}
		if ( LocalDataMgr.I.m_GameData.m_HaveGift )
		{
			GiftObj.I.SetGift( true, CommonDefine.GIFT_VALUE );
		}
		else
		{
			GiftObj.I.SetGift( false, 0 );
		}

		if ( LocalDataMgr.I.m_TutorialData.m_TutoDock )
		{
			ChangeState ( State.Wait );
		}
		else
		{
			ChangeState ( State.Tutorial );
		}

	}

	public void UpdateCashText()
	{
		// Rewrites the cash label from the saved cash value; Start calls it once.
		m_CashText.text = LocalDataMgr.I.m_GameData.m_Cash.ToString ();
	}

	public void RcvDockObjSensor( UPGRADE _upgradeType, WEAPON_TYPE _weaponType )
	{
		if ( !IsCurrentState ( State.Wait ) )
		{
			return;
		}
		// The state becomes UpGrade before the panel opens, so further dock input is refused while
		// the upgrade UI is open.
		ChangeState ( State.UpGrade );
		UiUpgrade.I.RcvOpenUpgrade( _upgradeType, _weaponType );
	}

	public void RcvRandomSupport()
	{
		if ( !IsCurrentState ( State.Wait ) )
		{
			return;
		}
		// A support can be chosen only while none is active; otherwise the press plays a no-action
		// sound and the state stays Wait.
		if ( GameArchive.I.CurrentSupport == RANDOM_SUPPORT.None )
		{		
			ChangeState ( State.RandomSupport );
			UiRandomSupport.I.OpenPanel ();
		}
		else
		{
			SoundMgr.I.PlaySe ( SeType.Button_NoAct );
		}
	}

	public void RcvSetting()
	{
		if ( !IsCurrentState ( State.Wait ) )
		{
			return;
		}
		ChangeState ( State.Setting );
	}

	public void PushRanking()
	{
		if ( !IsCurrentState(State.Wait) )
		{
			return;
		}
		RankingUtility.ShowLeaderboardUI ();
	}

	public void PushAchievement()
	{
		if ( !IsCurrentState ( State.Wait ) )
		{
			return;
		}
		RankingUtility.ShowAchievementsUI ();
	}


	public void RcvGoOut()
	{
		if ( !IsCurrentState ( State.Wait ) )
		{
			return;
		}
		ChangeState ( State.GoOut );
	}

	//////////////////////////////////////////////////
	//  state class
	//////////////////////////////////////////////////
	public class StateDockNone : State<DockFlow>
	{
		// コンストラクタ
		public StateDockNone( DockFlow owner ) : base( owner )
		{
		}

		public override void Enter(){}
		public override void Execute(){}
		public override void Exit(){}
	}

	public class StateDockInit : State<DockFlow>
	{
		// コンストラクタ
		public StateDockInit( DockFlow owner ) : base( owner )
		{
		}

		public override void Enter(){}
		public override void Execute(){}
		public override void Exit(){}
	}

	public class StateDockWait : State<DockFlow>
	{
		// コンストラクタ
		public StateDockWait( DockFlow owner ) : base( owner )
		{
		}

		public override void Enter()
		{
			Owner.m_Touch.TouchCantOnOff ( false );
		}
		public override void Execute(){}
		public override void Exit()
		{
			// On leaving Wait by any transition, this reverses the touch flag set in Enter and
			// calls ReleaseTouch on both touch controllers.
			Owner.m_Touch.TouchCantOnOff ( true );
			Owner.m_LeftTouch.ReleaseTouch();
			Owner.m_RightTouch.ReleaseTouch();
		}
	}

	public class StateDockUpGrade : State<DockFlow>
	{
		// コンストラクタ
		public StateDockUpGrade( DockFlow owner ) : base( owner )
		{
		}

		public override void Enter(){}
		public override void Execute(){}
		public override void Exit(){}
	}

	public class StateDockGoOut : State<DockFlow>
	{
		// コンストラクタ
		public StateDockGoOut( DockFlow owner ) : base( owner )
		{
		}

		public override void Enter()
		{
			// Nothing in this class leaves GoOut; entering it starts stopping the BGM and changing
			// to the Main scene.
			SoundMgr.I.StopBgm( 2f );
			SceneSelecter.I.ChangeScene ( SCENE.Main, 1f );
		}

		public override void Execute(){}
		public override void Exit(){}
	}

	public class StateDockSetting : State<DockFlow>
	{
		// コンストラクタ
		public StateDockSetting( DockFlow owner ) : base( owner )
		{
		}

		public override void Enter()
		{
			SettingUI.I.OpenSettingPanel ();
		}
		public override void Execute(){}
		public override void Exit(){}
	}

	public class StateDockRandomSupport : State<DockFlow>
	{
		// コンストラクタ
		public StateDockRandomSupport( DockFlow owner ) : base( owner )
		{
		}

		/// <summary>
		/// RcvRandomSupport opens the panel right after the transition, so Enter has nothing to do.
		/// </summary>
		public override void Enter()
		{
		}
		public override void Execute(){}
		public override void Exit(){}
	}

	public class StateDockTutorial : State<DockFlow>
	{
		// コンストラクタ
		public StateDockTutorial( DockFlow owner ) : base( owner )
		{
		}

		public override void Enter(){}
		public override void Execute()
		{
			// Checked on each Execute while in Tutorial: the tutorial panel reopens whenever
			// UiTutoDock is back in its None state. No method in this class leaves Tutorial.
			if ( UiTutoDock.I.IsCurrentState( UiTutoDock.State.None ) )
			{
				UiTutoDock.I.OpenPanel ();
			}
		}
		public override void Exit(){}
	}

	public class StateDockWatchAd : State<DockFlow>
	{
		// コンストラクタ
		public StateDockWatchAd( DockFlow owner ) : base( owner )
		{
		}
		/// <summary>
		/// No method in this class switches to WatchAd.
		/// </summary>
		public override void Enter()
		{
		}
		public override void Execute(){}
		public override void Exit(){}
	}



}
