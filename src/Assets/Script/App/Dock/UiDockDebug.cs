/*
 * Debug panel for the dock: opening it sets time scale 0 and closing restores 1. Its buttons add
 * cash, wipe saved data and restart at the start scene, or hide the toggle button.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UiDockDebug : MonoBehaviour
{
    [SerializeField]
    GameObject m_MainPanel = null;

    [SerializeField]
    CanvasGroup m_DebugButtonCanves = null;



    public void SwitchDebugPanel()
    {
        if (m_MainPanel.activeSelf)
        {
            m_MainPanel.SetActive(false);
            SelnobexTime.SetTimeScale(1);
        }
        else
        {
            m_MainPanel.SetActive(true);

            SelnobexTime.SetTimeScale(0);
        }

    }

    public void DebugAddMoney()
    {
        GameArchive.I.GetLostCash(100000);
        DockFlow.I.UpdateCashText();
    }


    public void DebugDeleteData()
    {
        SoundMgr.I.StopBgm();

        LocalDataMgr.I.DeleteAllLocalData();
        PlayerPrefs.DeleteAll();

        GameArchive.I.LoadPrefs();

        // Resets time scale because the open panel had paused it.
        SelnobexTime.SetTimeScale(1);

        SceneManager.LoadScene(CommonDefine.GetSceneString(SCENE.GameStart));
    }


    public void UnVisibleDebugButton()
    {
        // Only alpha changes; the CanvasGroup's interactable and blocksRaycasts settings are left
        // as they are.
        m_DebugButtonCanves.alpha = 0;
    }

}
