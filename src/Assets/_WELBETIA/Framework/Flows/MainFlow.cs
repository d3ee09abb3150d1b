using DG.Tweening;
using UnityEngine;

public class MainFlow : StateObjectBase<MainFlow, MainFlow.State>
{
    public enum State
    {
        None,

        Gaming,      // ゲーム中
        Miss,        // ミス発生時の演出
        Result,      // リザルト表示
        ChangingStage,   // ステージ移動
        Pause,
        WcallResurrect,
        Tutorial,
    }

    public static MainFlow I { get; private set; }

    public class StateMainNone : State<MainFlow>
    {
        public StateMainNone(MainFlow owner) : base(owner) { }
        public override void Enter() { }
        public override void Execute() { }
        public override void Exit() { }
    }


    public class StateMainGaming : State<MainFlow>
    {
        public StateMainGaming(MainFlow owner) : base(owner) { }

        public override void Enter()
        {
            // m_IsGaming mirrors this state: Exit clears it, so IsGaming is true only between
            // Gaming's Enter and Exit.
            Owner.m_IsGaming = true;
            // Entering play always restores normal speed, including after states whose Exit leaves
            // the time scale at 0, such as Result or Tutorial.
            SelnobexTime.SetTimeScale(1f);
        }

        public override void Execute()
        {
            // The run timer advances only on Execute while in Gaming, so pause, miss and warp time
            // are not counted.
            MainManager.I.UpdateTimer();
        }

        public override void Exit()
        {
            Owner.m_IsGaming = false;
        }
    }


    public class StateMainMiss : State<MainFlow>
    {
        public StateMainMiss(MainFlow owner) : base(owner) { }

        public override void Enter()
        {
            // Freezes time for the miss effect; Exit sets it back to 1 whichever state follows.
            SelnobexTime.SetTimeScale(0f);
        }

        public override void Execute()
        {
        }

        public override void Exit()
        {
            SelnobexTime.SetTimeScale(1f);
        }
    }

    public class StateMainResult : State<MainFlow>
    {
        public StateMainResult(MainFlow owner) : base(owner) { }

        public override void Enter()
        {
            SelnobexTime.SetTimeScale(0f);
            // Time is frozen before UiResult starts its intro, and this state's Exit leaves the
            // time scale unchanged.
            UiResult.I.ChangeState(UiResult.State.ResultIntro);
        }

        public override void Execute()
        {
        }

        public override void Exit()
        {
        }
    }

    public class StateMainChangingStage : State<MainFlow>
    {
        public StateMainChangingStage(MainFlow owner) : base(owner) { }

        public override void Enter()
        {
            // Game time stays frozen for the whole warp. Every tween below uses SetUpdate(true),
            // so DOTween runs it on unscaled time and it still plays.
            SelnobexTime.SetTimeScale(0f);

            if (GameArchive.I.IsModeVoyage)
            {
                MainBinder.I.m_ZoneText.text = "Take a Voyage";
            }
            else
            {
                MainBinder.I.m_ZoneText.text = "Planet " + MainManager.I.CurrentStageNo.ToString();
            }



            SoundMgr.I.PlaySe(SeType.PrepareWarp, 1f, 1f);
            // Saves the current field of view so a later tween can zoom back to it after narrowing
            // to 20.
            Owner.m_MainCameraSizeBase = Camera.main.fieldOfView;

            // Timeline: the camera centers on the player and zooms to FOV 20 over about 0.5s, then
            // waits 0.2s. At about 0.7s the callback rebuilds the stage and the four joined tweens
            // start with it. The last callback fires when the longest of them, 2s, ends, near
            // 2.7s.
            DOTween.Sequence().SetUpdate(true)
                .Append(MainBinder.I.m_MainCameraTransf.DOMove(new Vector3(MainBinder.I.m_PlayerTransf.position.x, MainBinder.I.m_PlayerTransf.position.y, -10f), 0.49f).SetEase(Ease.Linear).SetUpdate(true))
                .Join(Camera.main.DOFieldOfView(20f, 0.5f).SetEase(Ease.InBack).SetUpdate(true))
                .AppendInterval(0.2f)
                .AppendCallback(() =>
                {
                    SoundMgr.I.PlaySe(SeType.Warp, 1f, 1f);
                    SoundMgr.I.PlaySe(SeType.Warp2, 1f, 1f);

                    MainManager.I.StartUpdateScore();
                    MainManager.I.DeleteMoney();

                    EnemyMgr.I.DisableAllEnemy();

                    StageMgr.I.DisableStageBomb();
                    StageMgr.I.ChangeStageObj();

                    MainBinder.I.m_BackGroundEffect.transform.position = Vector3.zero;

                    if (!GameArchive.I.IsModeVoyage)
                    {
                        MainBinder.I.m_BackGroundEffect.ChangeSprite();
                    }


                    StageMgr.I.SetStage();

                    // Keeps the camera's offset from the player, so that after the player moves to
                    // the origin the camera lands at the same relative place, with z forced back
                    // to -10.
                    var CamPos = MainBinder.I.m_MainCameraTransf.position - MainBinder.I.m_PlayerTransf.position;
                    CamPos.z = -10;

                    PlayerControler.I.gameObject.SetActive(false);
                    MainBinder.I.m_PlayerTransf.position = Vector2.zero;
                    PlayerControler.I.gameObject.SetActive(true);

                    MainBinder.I.m_MainCameraTransf.position = CamPos;

                    // Pushes the wall 600 units back; the joined tween below pulls it to z 0 over
                    // 2s.
                    MainBinder.I.m_WallObj.localPosition = new Vector3(0, 0, 600);
                    MainBinder.I.m_WarpEffect.Play();

                    MainBinder.I.m_BackGroundEffectFollow.m_IsFollow = false;

                    MainBinder.I.m_WarpGroundMaskTransf.localScale = Vector3.one;

                    MainBinder.I.m_WarpGroundMaskTransf.gameObject.SetActive(true);
                })
                .Join(Camera.main.DOFieldOfView(Owner.m_MainCameraSizeBase, 2f).SetEase(Ease.Linear).SetUpdate(true))
                .Join(MainBinder.I.m_ZoneText.rectTransform.DOAnchorPosY(0f, 1f).SetUpdate(true))
                .Join(MainBinder.I.m_WallObj.DOMoveZ(0f, 2f).SetUpdate(true).SetEase(Ease.Linear))
                .Join(MainBinder.I.m_PlayerTransf.DOMoveY(4f, 1.2f).SetEase(Ease.InQuart).SetUpdate(true).OnComplete(() =>
                {
                    // After rising to y 4 in 1.2s, the player drops back to y 0 in 0.8s, ending at
                    // 2s with the wall and FOV tweens; this drop is started outside the sequence.
                    MainBinder.I.m_PlayerTransf.DOMoveY(0f, 0.8f).SetEase(Ease.OutQuart).SetUpdate(true);
                }))
                .AppendCallback(() =>
                {
                    // The mask grows from scale 1 to 3 over 0.3s and is then hidden.
                    MainBinder.I.m_WarpGroundMaskTransf.DOScale(3f, 0.3f).SetUpdate(true).OnComplete(() =>
                    {
                        MainBinder.I.m_WarpGroundMaskTransf.gameObject.SetActive(false);
                    });

                    MainBinder.I.m_BackGroundEffectFollow.m_IsFollow = true;

                    MainBinder.I.m_ZoneText.rectTransform.DOAnchorPosY(-250f, 1f).SetUpdate(true);

                    MainBinder.I.m_WarpEffect.Stop();

                    // For stage 1, the tutorial runs first until m_TutoMain is set; otherwise play
                    // begins directly. Music and the stage rate are started in both cases.
                    if (MainManager.I.CurrentStageNo == 1)
                    {
                        if (!LocalDataMgr.I.m_TutorialData.m_TutoMain)
                        {

                            // ChangeState runs before the panel opens, so Tutorial's Enter has
                            // already frozen time.
                            Owner.ChangeState(State.Tutorial);
                            UiMainTutorial.I.OpenPanel(UiMainTutorial.State.Main);
                        }
                        else
                        {
                            Owner.ChangeState(State.Gaming);
                        }

                        if (!GameArchive.I.IsModeVoyage)
                        {
                            MainBinder.I.m_BackGroundEffect.m_CanEmit = true;
                        }
                        MainManager.I.PlayRandomMusic();

                        MainManager.I.UpdateStageRate();
                    }
                    else if (GameArchive.I.CurrentDifficulty == DIFFICULTY.Casual && StageMgr.I.EnemyHpRate > 1f)
                    {
                        // On Casual, once EnemyHpRate exceeds 1 the warp ends the run in Result
                        // instead of starting the next stage, and no music is started.
                        Owner.ChangeState(State.Result);
                    }
                    else
                    {
                        Owner.ChangeState(State.Gaming);
                        MainManager.I.PlayRandomMusic();
                        MainManager.I.UpdateStageRate();
                    }
                });
        }

        public override void Execute()
        {
        }

        public override void Exit()
        {
            // Restores normal time when leaving the warp; Gaming's Enter also sets it to 1.
            SelnobexTime.SetTimeScale(1f);
        }
    }

    public class StateMainPause : State<MainFlow>
    {
        public StateMainPause(MainFlow owner) : base(owner) { }

        public override void Enter()
        {
            // Time stays frozen while the pause menu is open, and Exit resumes at normal speed.
            SelnobexTime.SetTimeScale(0f);
            UiPause.I.OpenPause();
        }

        public override void Execute()
        {
        }

        public override void Exit()
        {
            SelnobexTime.SetTimeScale(1f);
        }
    }

    public class StateMainResurrect : State<MainFlow>
    {
        public StateMainResurrect(MainFlow owner) : base(owner) { }

        public override void Enter()
        {
            SelnobexTime.SetTimeScale(0f);

            // The third argument, true, makes the delay ignore the time scale, so the panel opens
            // 1s after the freeze even though game time is stopped.
            DOVirtual.DelayedCall(1f, () =>
            {
                UiResurrection.I.OpenPanel();
            }, true).SetUpdate(true);
        }

        public override void Execute()
        {
        }

        public override void Exit()
        {
        }
    }

    public class StateMainTutorial : State<MainFlow>
    {
        public StateMainTutorial(MainFlow owner) : base(owner) { }

        public override void Enter()
        {
            // Freezes time for the tutorial. Exit does not restore it; Gaming's Enter sets it back
            // to 1.
            SelnobexTime.SetTimeScale(0f);
        }

        public override void Execute()
        {
        }

        public override void Exit()
        {
        }
    }

    void Awake()
    {
        // Singleton guard: the first instance keeps I, and any later MainFlow destroys its own
        // GameObject and returns.
        if (I != null)
        {
            Destroy(gameObject);
            return;
        }
        else
        {
            I = this;
        }
    }

    void Start()
    {
        // One state object per State value, added in the same order the enum declares them.
        stateList.Add(new StateMainNone(this));
        stateList.Add(new StateMainGaming(this));
        stateList.Add(new StateMainMiss(this));
        stateList.Add(new StateMainResult(this));
        stateList.Add(new StateMainChangingStage(this));
        stateList.Add(new StateMainPause(this));
        stateList.Add(new StateMainResurrect(this));
        stateList.Add(new StateMainTutorial(this));


        stateMachine = new StateMachine<MainFlow>();
        // MainManager is initialized before the first state, because the warp sequence reads
        // CurrentStageNo and calls its stage methods.
        MainManager.I.InitMain();
        ChangeState(State.ChangingStage);
    }


    public void PushPause()
    {
        // Pause opens only from active play; calls in any other state are ignored.
        if (!IsCurrentState(State.Gaming)) { return; }

        ChangeState(State.Pause);
    }

    public void RcvRetry()
    {
        // Both exits reset the game timer and record the destination before CheckAd, because the
        // ad callback reads m_NextScene later.
        GameArchive.I.ResetGameTimer();

        m_NextScene = SCENE.Main;
        CheckAd();
    }

    public void RcvQuitMainGame()
    {
        GameArchive.I.ResetGameTimer();

        m_NextScene = SCENE.Dock;
        CheckAd();
    }

    private void CheckAd()
    {
        bool IsAd = false;


        // An interstitial is due when the timer reaches TriggerTimerShowAd or the counter reaches
        // TriggerCountShowAd; either condition alone is enough.
        if (GameArchive.I.m_InterAdTimer >= CommonDefine.TriggerTimerShowAd)
        {
            IsAd = true;
        }
        else if (GameArchive.I.m_InterAdCount >= CommonDefine.TriggerCountShowAd)
        {
            IsAd = true;
        }

        if (IsAd)
        {
            // The scene change is deferred to RcvWatchedAd, which is passed as the callback.
            AdMobInterstitial.I.Show(RcvWatchedAd);
        }
        else
        {
            SceneSelecter.I.ChangeScene(m_NextScene, 1f);
        }
    }

    public void RcvWatchedAd()
    {
        // Both counters reset only after an ad, so they keep building across retries until one is
        // shown.
        GameArchive.I.m_InterAdCount = 0;
        GameArchive.I.m_InterAdTimer = 0f;

        SceneSelecter.I.ChangeScene(m_NextScene, 1f);
    }

    //=========================================================================
    // getter
    public bool IsGaming { get { return m_IsGaming; } }


    /// <summary>
    /// Field of view captured at the start of the warp; only ChangingStage writes and reads it.
    /// </summary>
    float m_MainCameraSizeBase;


    bool m_IsGaming;


    /// <summary>
    /// Scene loaded after a retry or quit; it stays Dock until RcvRetry or RcvQuitMainGame sets it.
    /// </summary>
    SCENE m_NextScene = SCENE.Dock; // デフォルト

}
