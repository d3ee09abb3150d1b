/*
 * Runs the end-of-run result screen as a state machine whose Intro state calls StartResult.
 * StartResult records scores and achievements in SetResult, then plays an unscaled-time tween of
 * the camera and the result rows. When that tween ends, CheckAd shows a reward ad or an
 * interstitial, or goes straight to StartAddExp; the ad callbacks are deferred a frame and also
 * lead to StartAddExp. StartAddExp fills the experience bar and may open the unlocked-ship panel,
 * and ButtonVisible then fades in the buttons and enters Wait. The button handlers act only in
 * Wait, so presses during the animations are ignored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UiResult : StateObjectBase<UiResult, UiResult.State> {
	public enum State {
		None,
		ResultIntro,
		Wait,
		WatchAd,
		UnlockShip,
	}

	[SerializeField] GameObject m_MainPanel;
	[SerializeField] Image m_Filter;
	[SerializeField] Transform m_TitleTranf;
	[SerializeField] Transform m_ScoreTranf;
	[SerializeField] Transform m_CashTranf;
	[SerializeField] Text m_TitleText;
	[SerializeField] Text m_ScoreResultText;
	[SerializeField] Text m_MoneyResultText;
	[SerializeField] CanvasGroup m_ButtonCanvasGroup;

	[SerializeField] Transform m_HighScoreTextTransf;

	[SerializeField] GameObject m_AdBonusButtonObj;
	[SerializeField] Text m_AdBonusText;
	[SerializeField] GameObject m_LetsUpgradeImageObj;
	[SerializeField] FollowPos m_CameraFollow;
	/// <summary>
	/// Default only; SetResult replaces it with CommonDefine.GetAdBonus of the run's cash before it
	/// is shown or paid.
	/// </summary>
	int m_AdBonus = 300;
	/// <summary>
	/// Duration in seconds of each result row's scale-in, used for the title, score and cash rows
	/// alike.
	/// </summary>
	float m_TimeVisibleText = 0.5f;
	bool m_IsHighScore;
	bool m_IsHighScorePlanet;

	/// <summary>
	/// Set by RcvGetReaward when the reward ad grants its reward. AfterWatchedVideo reads it once
	/// the ad closes to choose between paying the bonus and showing the failure message.
	/// </summary>
	bool m_GetReawrd;

	[SerializeField] Transform m_UnlockNewShipPanel;
	[SerializeField] Image m_ExpBarImage;
	[SerializeField] CanvasGroup m_ExpBarCanvasG;
	[SerializeField] Sprite m_ShipsBody;
	[SerializeField] Image[] m_NewShipImageArray00;
	[SerializeField] Image[] m_NewShipImageArray01;
	[SerializeField] Image[] m_NewShipImageArray02;
	[SerializeField] Text m_NewShipsNameText;
	/// <summary>
	/// Set by StartAddExp when the bar reaches a full level, and read when the fill tween ends to
	/// choose between the unlock panel and the buttons.
	/// </summary>
	bool m_IsUnlockNewShip;


	public class StateResultNone : State<UiResult> {
		public StateResultNone(UiResult owner) : base(owner) {}

		public override void Enter() {}
		public override void Execute() {}
		public override void Exit() {}
	}

	/// <summary>
	/// Entering this state is what starts the whole result sequence, through StartResult.
	/// </summary>
	public class StateResultIntro : State<UiResult> {
		public StateResultIntro(UiResult owner) : base(owner) {}

		public override void Enter() {
			Owner.StartResult();
		}
		public override void Execute() {}
		public override void Exit() {}
	}

	public class StateResultWait : State<UiResult> {
		public StateResultWait(UiResult owner) : base(owner) {}

		public override void Enter() {}
		public override void Execute() {}
		public override void Exit() {}
	}

	public class StateResultWatchAd : State<UiResult> {
		public StateResultWatchAd(UiResult owner) : base(owner) {}

		public override void Enter() {}
		public override void Execute() {}
		public override void Exit() {}
	}

	public class StateResultUnlockExp : State<UiResult> {
		public StateResultUnlockExp(UiResult owner) : base(owner) {}

		public override void Enter() {}
		public override void Execute() {}
		public override void Exit() {}
	}






	/// <summary>
	/// Single shared instance; Awake destroys any later copy, so the first one created keeps the
	/// reference.
	/// </summary>
	public static UiResult I { get; private set; }

	void Awake() {
		if (I != null) {
			Destroy(gameObject);
			return;
		}
		I = this;
	}

	void Start() {
		// States are added in the same order as the State enum, from None through UnlockShip.
		stateList.Add(new StateResultNone(this));
		stateList.Add(new StateResultIntro(this));
		stateList.Add(new StateResultWait(this));
		stateList.Add(new StateResultWatchAd(this));
		stateList.Add(new StateResultUnlockExp(this));

		stateMachine = new StateMachine<UiResult>();
		ChangeState(State.None);
		// The panel stays hidden until the intro sequence reaches the callback that shows it.
		m_MainPanel.SetActive(false);
	}

	/// <summary>
	/// Besides filling in the texts, this has lasting effects: it resets the game timer, updates
	/// and saves records and game data, passes the run's cash to GameArchive and reports
	/// achievements and leaderboard scores, and each call repeats all of them.
	/// </summary>
	public void SetResult() {
		GameArchive.I.ResetGameTimer();

		m_MainPanel.SetActive(false);

		m_AdBonusButtonObj.SetActive(false);

		if (!LocalDataMgr.I.m_TutorialData.m_TutoDock) {
			m_AdBonusButtonObj.SetActive(false);
			m_LetsUpgradeImageObj.SetActive(true);
		}

		//第3ステージ以下は表示しない
		if (MainManager.I.CurrentStageNo <= 2 && !GameArchive.I.IsModeVoyage) {
			m_AdBonusButtonObj.SetActive(false);
		}

		if (GameArchive.I.IsModeVoyage) {
			m_ScoreResultText.text = MainManager.I.Score.ToString();
		} else {
			m_ScoreResultText.text = MainManager.I.Score.ToString();
		}


		m_MoneyResultText.text = MainManager.I.Cash.ToString();
		m_AdBonus = CommonDefine.GetAdBonus(MainManager.I.Cash);

		m_AdBonusText.text = "+" + m_AdBonus.ToString();


		m_IsHighScore = false;
		m_IsHighScorePlanet = false;

		//ハイスコア更新チェック
			if (GameArchive.I.IsModeVoyage) {
				if (MainManager.I.Score > LocalDataMgr.I.m_RankingData.HighYoyageScore) {
					m_IsHighScore = true;
					LocalDataMgr.I.m_RankingData.HighYoyageScore = MainManager.I.Score;
				}
			} else {
				// Planets survived is one less than the current stage number, so ending on stage 6
				// counts 5; a record is raised only when the new value is strictly greater.
				if (MainManager.I.CurrentStageNo - 1 > LocalDataMgr.I.m_RankingData.SurvivePlanet) {
					m_IsHighScorePlanet = true;
					LocalDataMgr.I.m_RankingData.SurvivePlanet = MainManager.I.CurrentStageNo - 1;
				}

				if (MainManager.I.Score > LocalDataMgr.I.m_RankingData.Highscore) {
					m_IsHighScore = true;
					LocalDataMgr.I.m_RankingData.Highscore = MainManager.I.Score;
				}
			}

		// Ranking data is saved when either record improved, but the high score banner appears
		// only for a new score record.
		if (m_IsHighScore) {
			LocalDataMgr.I.Save(LOCAL_DATA.RankingData);
			m_HighScoreTextTransf.gameObject.SetActive(true);
		} else {
			if (m_IsHighScorePlanet) {
				LocalDataMgr.I.Save(LOCAL_DATA.RankingData);
			}
			m_HighScoreTextTransf.gameObject.SetActive(false);
		}



		GameArchive.I.GetLostCash(MainManager.I.Cash);

		if (!GameArchive.I.IsModeVoyage) {
			// The current stage's palette number goes into game data, which is saved just below in
			// every mode.
			LocalDataMgr.I.m_GameData.m_CurrentPaletteNo = StageMgr.I.GetCurrentStageData.m_PaletteNo;
		}
		LocalDataMgr.I.Save(LOCAL_DATA.GameData);



		if (GameArchive.I.IsModeVoyage) {

			//ランキングデータ更新
			//実績用
			float _progToScore300000 = LocalDataMgr.I.m_RankingData.HighYoyageScore / 300000f;
			RankingUtility.ReportProgress(ACHIEVEMENT.VoyageScore300000, _progToScore300000);

			float _progToScore500000 = LocalDataMgr.I.m_RankingData.HighYoyageScore / 500000f;
			RankingUtility.ReportProgress(ACHIEVEMENT.VoyageScore500000, _progToScore500000);

			float _progToRescue100Human = LocalDataMgr.I.m_GameData.m_RescueNum / 100f;
			RankingUtility.ReportProgress(ACHIEVEMENT.Rescue100Human, _progToRescue100Human);
		} else {
			float _progToSurviveScore500000 = LocalDataMgr.I.m_RankingData.Highscore / 500000f;
			RankingUtility.ReportProgress(ACHIEVEMENT.SurviveScore500000, _progToSurviveScore500000);

			float _progToSurviveScore1000000 = LocalDataMgr.I.m_RankingData.Highscore / 1000000f;
			RankingUtility.ReportProgress(ACHIEVEMENT.SurviveScore1000000, _progToSurviveScore1000000);

			float _progToSurviveScore2000000 = LocalDataMgr.I.m_RankingData.Highscore / 2000000f;
			RankingUtility.ReportProgress(ACHIEVEMENT.SurviveScore2000000, _progToSurviveScore2000000);

			float _progToSurvivePlanet15 = LocalDataMgr.I.m_RankingData.SurvivePlanet / 15f;
			RankingUtility.ReportProgress(ACHIEVEMENT.SurvivePlanet15, _progToSurvivePlanet15);

			float _progToSurvivePlanet20 = LocalDataMgr.I.m_RankingData.SurvivePlanet / 20f;
			RankingUtility.ReportProgress(ACHIEVEMENT.SurvivePlanet20, _progToSurvivePlanet20);

			float _progToSurvivePlanet25 = LocalDataMgr.I.m_RankingData.SurvivePlanet / 25f;
			RankingUtility.ReportProgress(ACHIEVEMENT.SurvivePlanet25, _progToSurvivePlanet25);
		}


		// Boss kills are reported in every mode, as the stored count divided by 25.
		float _progToKillBoss = LocalDataMgr.I.m_GameData.m_KillBossNum / 25f;
		RankingUtility.ReportProgress(ACHIEVEMENT.Hunt25BigWarship, _progToKillBoss);

			//二つのLeaderBorde更新。サーバーに送る
			RankingUtility.ReportScore();




		//タイトル内容変更
		if (GameArchive.I.IsModeVoyage) {
			m_TitleText.text = "VOYAGE RUSULT";
		} else {
			// A difficulty that is not listed here leaves the title text as it was.
			switch (GameArchive.I.CurrentDifficulty) {
			case DIFFICULTY.SpaceTrucker:
				m_TitleText.text = "SPACE TRUCKER'S RUSULT";
				break;
			case DIFFICULTY.StarFighter:
				m_TitleText.text = "STAR FIGHRT'S RESULT";
				break;
			case DIFFICULTY.GaracticAce:
				m_TitleText.text = "GARACTIC ACE'S RESULT";
				break;
			}
		}
	}

	/// <summary>
	/// Called from the Intro state's Enter; SetResult runs first so the texts are set before the
	/// panel appears.
	/// </summary>
	public void StartResult() {
		SoundMgr.I.StopBgm();
		SetResult();

		//ボタン表示位置
		m_ButtonCanvasGroup.alpha = 0;
		// Buttons stay invisible and unclickable until ButtonVisible fades them in.
		m_ButtonCanvasGroup.interactable = false;

		// Rows start ten times wide and flat, then stretch back to scale 1: X linearly, and Y with
		// an exponential ease.
		m_TitleTranf.localScale = new Vector3(10, 0.0f, 1);
		m_ScoreTranf.localScale = new Vector3(10, 0.0f, 1);
		m_CashTranf.localScale = new Vector3(10, 0.0f, 1);

		//演出
		Sequence _seq = DOTween.Sequence()
		.SetUpdate(true)
		.OnStart(() => {
			// The sequence and every tween in it use SetUpdate(true), so they run on unscaled
			// time; camera following is switched off before the camera is tweened.
			m_Filter.enabled = true;
			m_CameraFollow.m_IsFollow = false;

			// In Voyage mode the camera keeps its position, and only its field of view and
			// rotation are tweened.
			if (!GameArchive.I.IsModeVoyage) {
				MainBinder.I.m_MainCameraTransf.DOMove(
					new Vector3(0, 0, -10), 2f
				).SetEase(Ease.InExpo).SetUpdate(true);
			}
		})
		.Append(
			Camera.main.DOFieldOfView(140, 2f).SetEase(Ease.InExpo).SetUpdate(true)
		)
		.Join(
			MainBinder.I.m_MainCameraTransf.DOLocalRotateQuaternion(
				Quaternion.Euler(Vector3.zero), 2f
			).SetEase(Ease.InExpo).SetUpdate(true)
		)
		.Join(
			m_Filter.DOFade(0.7f, 2f).SetEase(Ease.InExpo).SetUpdate(true)
		)
		.AppendCallback(() => {
			// Reached after the 2 second camera zoom; the three rows then appear 0.5 s apart with
			// a sound each, and CheckAd runs 1 s later, about 4.5 s after the start.
			m_MainPanel.SetActive(true);
		})
		.AppendCallback(() => {SoundMgr.I.PlaySe(SeType.Result01);})
		.Append(
			m_TitleTranf.DOScaleX(1.0f, m_TimeVisibleText).SetEase(Ease.Linear).SetUpdate(true)
		)
		.Join(
			m_TitleTranf.DOScaleY(1.0f, m_TimeVisibleText).SetEase(Ease.InExpo).SetUpdate(true)
		)
		.AppendCallback(() => {SoundMgr.I.PlaySe(SeType.Result02);})
		.Append(
			m_ScoreTranf.DOScaleX(1.0f, m_TimeVisibleText).SetEase(Ease.Linear).SetUpdate(true)
		)
		.Join(
			m_ScoreTranf.DOScaleY(1.0f, m_TimeVisibleText).SetEase(Ease.InExpo).SetUpdate(true)
		)
		.AppendCallback(() => {SoundMgr.I.PlaySe(SeType.Result03);})
		.Append(
			m_CashTranf.DOScaleX(1.0f, m_TimeVisibleText).SetEase(Ease.Linear).SetUpdate(true)
		)
		.Join(
			m_CashTranf.DOScaleY(1.0f, m_TimeVisibleText).SetEase(Ease.InExpo).SetUpdate(true)
		)
		.AppendInterval(1f)
		.AppendCallback(() => {
			//ボタン表示
			CheckAd();
		});
	}

	/// <summary>
	/// Switching to UnlockShip first keeps the Wait-only buttons inactive until ButtonVisible
	/// finishes; a negative next unlock value means there is no further level, so the buttons are
	/// shown at once.
	/// </summary>
	void StartAddExp() {
		ChangeState(State.UnlockShip);

		//レベルアップ出来るか
		int _nextExpData = CommonDefine.GetNextUnlockExp();
		if (_nextExpData < 0) {
			ButtonVisible();
			return;
		}

		SoundMgr.I.PlayBgm(BgmType.Result);

		//経験値バーの適用開始と終了
		int _exp = LocalDataMgr.I.m_GameData.m_Exp;
		int _unlockExpBase = CommonDefine.GetNextUnlockExp(true);
		// Progress within the current level: with a base of 100, a next threshold of 200 and 150
		// exp, the bar starts at 0.5.
		float _rate = (float)(_exp - _unlockExpBase) / (float)(_nextExpData - _unlockExpBase) ;
		m_ExpBarImage.fillAmount = _rate;

		// Integer division gives one exp per full 1000 points, so a score of 999 earns none.
		int _addExp = MainManager.I.Score / 1000;

		int _totalExp = LocalDataMgr.I.m_GameData.m_Exp + _addExp;

		// Continuing the example, a score of 80000 adds 80 exp for 230 in total, which is a new
		// rate of 1.3.
		float _newRate = (float)(_totalExp - _unlockExpBase) / (float)(_nextExpData - _unlockExpBase);

		// Fill time grows with the gain: 1.3 - 0.5 + 1 = 1.8 seconds, computed before the rate is
		// capped at 1.
		float _time = _newRate - _rate + 1;

		// Reaching the threshold caps the stored exp at it, dropping any excess, and raises the
		// unlock level by one.
		m_IsUnlockNewShip = _newRate >= 1;
		if (m_IsUnlockNewShip) {
			_totalExp = _nextExpData;
			_newRate = 1;
			//レベルも増やす
			LocalDataMgr.I.m_GameData.m_ShipUnlockLv++;
		}

		LocalDataMgr.I.m_GameData.m_Exp = _totalExp;
		LocalDataMgr.I.Save(LOCAL_DATA.GameData);

		//演出
		m_ExpBarCanvasG.alpha = 0;
		// The bar fades in over 0.3 s and only then starts filling.
		m_ExpBarCanvasG.DOFade(1, 0.3f).SetUpdate(true).OnComplete(() => {
			m_ExpBarImage.DOFillAmount(_newRate, _time).SetUpdate(true).OnComplete(() => {
				if (m_IsUnlockNewShip) {
					OpenUnlockNewShip();
				} else {					
					ButtonVisible();
				}
			});
		});

	}

	/// <summary>
	/// Public and sets its own flag, so it also works when called outside StartAddExp;
	/// SetUnlockedShipInfo reads the already raised unlock level.
	/// </summary>
	public void OpenUnlockNewShip() {
		m_IsUnlockNewShip = true;

		SoundMgr.I.PlaySe(SeType.SetWeaponMech);

		SetUnlockedShipInfo();

		m_UnlockNewShipPanel.gameObject.SetActive(true);
		m_UnlockNewShipPanel.DOScale(1, 0.3f).SetUpdate(true);
	}

	/// <summary>
	/// Acts only in UnlockShip, and ButtonVisible then moves the state to Wait.
	/// </summary>
	public void CloseUnlockPanel() {
		if (!IsCurrentState(State.UnlockShip)) {
			return;
		}

		SoundMgr.I.PlaySe(SeType.Button_Act);
		m_UnlockNewShipPanel.DOScale(0f, 0.3f).SetUpdate(true).OnComplete(() => {
			m_UnlockNewShipPanel.gameObject.SetActive(false);
			ButtonVisible();
		});
	}

	void SetUnlockedShipInfo() {
		// The unlock level, already incremented by StartAddExp, is cast to the new ship type.
		SHIP_TYPE _newShipType = (SHIP_TYPE)LocalDataMgr.I.m_GameData.m_ShipUnlockLv;
		int[,] _newShipWeaponArray = CommonDefine.GetWeaponArray(_newShipType);

		GameObject _dummyObj = new GameObject();
		// For a 3-row grid this is 1, so cell (1,1) shows the ship body sprite whatever its
		// nonzero value is.
		int _centerNum = _newShipWeaponArray.GetLength(0) / 2;

		Image[] _imageArray = new Image[3];

		// Rows 0, 1 and 2 map to the three image arrays, and column d1 picks the image within that
		// row; a zero cell hides its image.
		for (int d0 = 0; d0 < _newShipWeaponArray.GetLength(0); d0++) {
			for (int d1 = 0; d1 < _newShipWeaponArray.GetLength(1); d1++) {
				switch (d0) {
				case 0:
					_imageArray = m_NewShipImageArray00;
					break;
				case 1:
					_imageArray = m_NewShipImageArray01;
					break;
				case 2:
					_imageArray = m_NewShipImageArray02;
					break;
				}
				//0の時のみ「武器」スプライトは非表示
				if (_newShipWeaponArray[d0, d1] != 0) {
					//1の時本体のアイコンに挿げ替え
					if (d0 == _centerNum && d1 == _centerNum) {
						_imageArray[d1].sprite = m_ShipsBody;
					} else {
						_imageArray[d1].sprite = CommonDefine.LoadWeaponSprite((WEAPON_TYPE)_newShipWeaponArray[d0, d1]);
					}

					_imageArray[d1].enabled = true;

				} else {
					_imageArray[d1].enabled = false;
				}
			}
		}

		m_NewShipsNameText.text = CommonDefine.GetShipTypeName(_newShipType);
		Destroy(_dummyObj);
	}

	/// <summary>
	/// Checks run in priority order: a pending reward ad first, then the interstitial by count,
	/// then by timer; if none applies, the exp animation starts at once.
	/// </summary>
	public void CheckAd() {
		if (MainManager.I.m_ShowRewardAd) {
			PushAdBonusButton();
		} else if (GameArchive.I.m_InterAdCount >= CommonDefine.TriggerCountShowAd) {
			AdMobInterstitial.I.Show(CallBackInterAd);
		} else if (GameArchive.I.m_InterAdTimer >= CommonDefine.TriggerTimerShowAd) {
			AdMobInterstitial.I.Show(CallBackInterAd);
		} else {
			//経験値演出へ
			StartAddExp();
		}
	}

	/// <summary>
	/// Reached after an interstitial or a paid bonus; resetting both counters restarts the
	/// interstitial triggers.
	/// </summary>
	public void RcvWatchedAd() {
		GameArchive.I.m_InterAdCount = 0;
		GameArchive.I.m_InterAdTimer = 0;

		StartAddExp();
	}

	/// <summary>
	/// The state becomes Wait only after the 0.5 s fade, which enables the button handlers.
	/// </summary>
	public void ButtonVisible() {
		m_ButtonCanvasGroup.DOFade(1, 0.5f).SetUpdate(true).OnComplete(() => {
			m_ButtonCanvasGroup.interactable = true;
			ChangeState(State.Wait);
		});
	}

	//ボタン関数
	public void PushedRetry() {
		if (!IsCurrentState(State.Wait)) {
			return;
		}

		SoundMgr.I.PlaySe(SeType.Button_Act);
		// Leaving Wait first turns a repeated press into a no-op.
		ChangeState(State.None);
		MainFlow.I.RcvRetry();
	}

	public void PushedQuit() {
		if (!IsCurrentState(State.Wait)) {
			return;
		}

		SoundMgr.I.PlaySe(SeType.Button_Act);
		ChangeState(State.None);
		MainFlow.I.RcvQuitMainGame();
	}

	public void PushedRanking() {
		if (!IsCurrentState(State.Wait)) {
			return;
		}
		SoundMgr.I.PlaySe(SeType.Button_Act);

		RankingUtility.ShowLeaderboardUI();
	}

	public void PushedShare() {
		if (!IsCurrentState(State.Wait)) {
			return;
		}
		SoundMgr.I.PlaySe(SeType.Button_Act);
	}


	public void DoAdBonus() {
		SoundMgr.I.PlaySe(SeType.BuyUpgrade);

		//現金追加
		GameArchive.I.GetLostCash(m_AdBonus);
		// With cash 500 and a bonus of 150, for example, this shows "500 + 150".
		m_MoneyResultText.text = MainManager.I.Cash + " + " + m_AdBonus;

		RcvWatchedAd();
	}

	/// <summary>
	/// Clearing the flag before showing keeps a reward from an earlier ad from carrying over;
	/// CallBackReward is registered for the ad's end.
	/// </summary>
	public void PushAdBonusButton() {
		m_GetReawrd = false;
		AdMobReward.I.SetEndRewardedHandler(CallBackReward);
		AdMobReward.I.Show(RcvGetReaward, null);
	}

	public void RcvGetReaward() {//報酬獲得
		m_GetReawrd = true;
	}

	//報酬貰えなくても閉じたら呼ばれる
	public void AfterWatchedVideo() {
		// Without the reward, the ad counters stay unchanged and the exp animation starts after
		// the message.
		if (m_GetReawrd) {
			DoAdBonus();
		} else {
			//パネル表示
			string _text = string.Empty;
			if (GameArchive.I.RegionCode == REGION.JAPANESE) {
				_text = "報酬を受け取れませんでした。";
			} else {
				_text = "Could not receive the rewards.";
			}
			CommonDialog.I.AddText(_text, 3f);

			//経験値演出へ
			StartAddExp();
		}
	}

	
	public void CallBackReward() {
		StartCoroutine(DelayAfterReward());
	}
	
	/// <summary>
	/// Waits one frame so that AfterWatchedVideo runs from this object's coroutine on Unity's frame
	/// loop instead of inside the ad callback.
	/// </summary>
	IEnumerator DelayAfterReward() {
		yield return null;
		AfterWatchedVideo();
	}
	
	public void CallBackInterAd() {
		StartCoroutine(DelayAfterInterAd());
	}
	
	/// <summary>
	/// Uses the same one-frame deferral for the interstitial, which then resets the ad counters.
	/// </summary>
	IEnumerator DelayAfterInterAd() {
		yield return null;
		RcvWatchedAd();
	}

}
