/*
 * Drives the settings panel as a three-state machine: None while closed, Wait while the main panel
 * takes input, Credit while the credits overlay is up. Each handler returns early unless the
 * matching state is current. OpenSettingPanel snapshots region and volumes so CancelSetting can
 * restore them. After its scale-out tween, CloseSettingPanel either reloads the dock scene when
 * quality or language changed or hands control back to the dock flow's Wait state. All tweens use
 * SetUpdate(true), so they play even while time scale is zero.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;




public class SettingUI : StateObjectBase<SettingUI, SettingUI.State>
{
    [SerializeField]
    Transform m_MainPanel = null;

    [SerializeField]
    Image m_CancelFilter = null;

    [SerializeField]
    public CanvasGroup m_MainPanelCanvas = null;


    [SerializeField]
    Transform m_CreditPanel = null;

    [SerializeField]
    CanvasGroup m_CreditCanvas = null;

    [SerializeField]
    Slider m_BgmSlider = null;

    [SerializeField]
    Slider m_SeSlider = null;

    [SerializeField]
    Text m_FpsButtonText = null;

    [SerializeField]
    Text m_QualityButtonText = null;

    [SerializeField]
    Text m_LanguageButtonText = null;

    [SerializeField]
    Text m_EffectButtonText = null;


    /// <summary>
    /// Volumes seen when the panel opened; CancelSetting writes them back.
    /// </summary>
    int m_PreBgmVol = 100;
    int m_PreSeVol = 100;

    REGION m_PreRegion = REGION.JAPANESE;

    /// <summary>
    /// Flipped on each quality press, so two presses cancel out and closing does not reload the
    /// scene.
    /// </summary>
    bool m_ChangeQuality = false;


    public static SettingUI I { get; private set; }

    /// <summary>
    /// Keeps the first instance as I; a later one destroys its own GameObject.
    /// </summary>
    private void Awake()
    {
        if (I != null)
        {
            Destroy(this.gameObject);
            return;
        }

        I = this;
    }

    public enum State
    {
        None,
        Wait,
        Credit,

    }


    /// <summary>
    /// States are added in the order of the State enum before the first ChangeState. The sliders
    /// take the 0..100 user volumes scaled to 0..1.
    /// </summary>
    private new void Start()
    {
        stateList.Add(new StateSettingNone(this));
        stateList.Add(new StateSettingWait(this));
        stateList.Add(new StateSettingCredit(this));


        stateMachine = new StateMachine<SettingUI>();

        m_BgmSlider.value = SoundMgr.I.m_BgmUserVol / 100f;
        m_SeSlider.value = SoundMgr.I.m_SeUserVol / 100f;


        ChangeState(State.None);
    }

    public void PushBgmType()
    {
    }

    void SetBgmButtonText()
    {
    }




    public void ChangedBgmVolByUser()
    {
        if (!IsCurrentState(State.Wait))
        {
            return;
        }

        // A slider value of 0.5 gives 50; anything below 0.01 gives 0, which the clamp raises to
        // 1.
        int _value = (int)(m_BgmSlider.value * 100);
        _value = Mathf.Clamp(_value, 1, 100);

        SoundMgr.I.ChangedBgmVolByUser(_value);
    }


    // Fps
    public void PushFpsButton()
    {
        if (!IsCurrentState(State.Wait))
        {
            return;
        }

        SoundMgr.I.PlaySe(SeType.Button_Act);

        GameArchive.I.ChangeFPS();
        ChangeFpsButtonText();
    }

    void ChangeFpsButtonText()
    {
        if (GameArchive.I.CurrentTargetFps == FRAMERATE.FPS_60)
        {
            m_FpsButtonText.text = "FPS : 60";
        }
        else
        {
            m_FpsButtonText.text = "FPS : 30";
        }
    }


    public void PushQuality()
    {
        if (!IsCurrentState(State.Wait))
        {
            return;
        }

        SoundMgr.I.PlaySe(SeType.Button_Act);


        m_ChangeQuality = !m_ChangeQuality;
        GameArchive.I.ChangeQuality();
        ChangeQualityButtonText();
    }


    void ChangeQualityButtonText()
    {
        if (GameArchive.I.CurrentQuality == QUALITY_LEVEL.LEVEL_HIGH)
        {
            m_QualityButtonText.text = "Quality : High";
        }
        else
        {
            m_QualityButtonText.text = "Quality : Low";
        }
    }


    // ********************End Fps*************************

    public void ChangeEffectSetting()
    {
        if (!IsCurrentState(State.Wait))
        {
            return;
        }

        SoundMgr.I.PlaySe(SeType.Button_Act);
        GameArchive.I.ChangeEffectSetting();
        ChangeEffectText();
    }

    void ChangeEffectText()
    {
        if (GameArchive.I.VisibleEffect)
        {
            m_EffectButtonText.text = "Effect : On";
        }
        else
        {
            m_EffectButtonText.text = "Effect : Off";
        }
    }






    ///*************************言語******************************
    public void PushedLanguageButton()
    {
        if (!IsCurrentState(State.Wait))
        {
            return;
        }

        // The label is read back after the change rather than toggled locally, so it matches the
        // stored region.
        GameArchive.I.ChangeLanguageSetting();


        if (GameArchive.I.RegionIsJapan())
        {
            m_LanguageButtonText.text = "Japanese";
        }
        else
        {
            m_LanguageButtonText.text = "English";
        }

        SoundMgr.I.PlaySe(SeType.Button_Act);
    }
    ///*************************言語******************************







    public void ChangedSeVolByUser()
    {
        if (!IsCurrentState(State.Wait))
        {
            return;
        }

        // Unlike the BGM path, this value is not clamped, so the slider can set 0.
        int _value = (int)(m_SeSlider.value * 100);

        SoundMgr.I.ChangedSeVolByUser(_value);
    }


    public void PushDeveloperButton()
    {
        Application.OpenURL("http://play.google.com/store/apps/developer?id=Example.Studio");
    }


    public void SaveSettingData()
    {
        if (!IsCurrentState(State.Wait))
        {
            return;
        }

        // Only sound settings are saved here; the other buttons act through GameArchive when
        // pressed.
        SoundMgr.I.SaveSoundSetting();

        CloseSettingPanel();
    }



    public void OpenSettingPanel()
    {
        if (!IsCurrentState(State.None))
        {
            return;
        }

        // あらかじめ言語ボタンでテキストをいれておく
        if (GameArchive.I.RegionIsJapan())
        {
            m_LanguageButtonText.text = "Japanese";
        }
        else
        {
            m_LanguageButtonText.text = "English";
        }

        ChangeFpsButtonText();
        ChangeQualityButtonText();
        ChangeEffectText();

        ChangeState(State.Wait);
        SoundMgr.I.PlaySe(SeType.OpenPanel);


        // キャンセルしたときのために判断に使う変数
        m_PreRegion = GameArchive.I.RegionCode;

        m_PreBgmVol = SoundMgr.I.m_BgmUserVol;
        m_PreSeVol = SoundMgr.I.m_SeUserVol;

        // パネルを表示
        m_CancelFilter.enabled = true;
        m_CancelFilter.raycastTarget = true;
        m_MainPanel.transform.localScale = Vector2.zero;
        m_MainPanel.DOScale(1, 0.3f).SetUpdate(true);
    }



    public void CancelSetting()
    {
        if (!IsCurrentState(State.Wait))
        {
            return;
        }

        // Restores sliders and sound levels to the values captured on open; region and quality are
        // not rolled back.
        m_BgmSlider.value = m_PreBgmVol / 100f;
        m_SeSlider.value = m_PreSeVol / 100f;

        SoundMgr.I.ChangedBgmVolByUser(m_PreBgmVol);
        SoundMgr.I.ChangedSeVolByUser(m_PreSeVol);

        CloseSettingPanel();
    }


    public void CloseSettingPanel()
    {
        if (!IsCurrentState(State.Wait))
        {
            return;
        }

        // The state drops to None at once, so buttons are ignored during the closing tween.
        ChangeState(State.None);
        SoundMgr.I.PlaySe(SeType.Button_Cancel);

        // フィルターを消す
        m_CancelFilter.raycastTarget = false;
        m_CancelFilter.enabled = false;

        // パネルを閉じるアニメーション
        m_MainPanel.DOScale(0, 0.3f).SetUpdate(true).OnComplete(() =>
        {
            // シーンごとに終了処理
            if (m_ChangeQuality || m_PreRegion != GameArchive.I.RegionCode)
            {
                // シーン再読み込みする
                // Cameraの設定をリセットしておく.
                GameArchive.I.SetResolution();

                SceneSelecter.I.ChangeScene(SCENE.Dock, 1);
            }
            else
            {
                // 通常の終了処理
                DockFlow.I.ChangeState(DockFlow.State.Wait);
            }
        });
    }



    public void OpenCredit()
    {
        if (!IsCurrentState(State.Wait))
        {
            return;
        }

        SoundMgr.I.PlaySe(SeType.Button_Act);

        // Entering Credit blocks the main-panel handlers while the credits show.
        ChangeState(State.Credit);


        // 裏の画像を透明にする
        m_MainPanelCanvas.DOFade(0, 0.5f).SetUpdate(true);

        // クレジットのパネルをスライドさせて表示
        m_CreditCanvas.alpha = 0;
        m_CreditPanel.gameObject.SetActive(true);
        // The credits start stretched 5x tall and shrink to normal height as they fade in.
        m_CreditPanel.localScale = new Vector2(1, 5);
        m_CreditCanvas.DOFade(1, 0.5f).SetUpdate(true);
        m_CreditPanel.DOScaleY(1, 0.5f).SetUpdate(true);
    }

    public void CloseCredit()
    {
        if (!IsCurrentState(State.Credit))
        {
            return;
        }

        ChangeState(State.Wait);

        m_MainPanelCanvas.DOFade(1, 0.5f).SetUpdate(true);

        m_CreditCanvas.DOFade(0, 0.5f).SetUpdate(true);
        // Closing stretches the panel 5x wide while it fades, then deactivates it. OpenCredit
        // resets the scale, so the leftover (5, 1) does not carry over.
        m_CreditPanel.DOScaleX(5, 0.5f).SetUpdate(true).OnComplete(() =>
        {
            // クレジットのパネルをOff
            m_CreditPanel.gameObject.SetActive(false);
        });

    }




}
