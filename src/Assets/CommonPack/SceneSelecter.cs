/*
 * Singleton kept across scenes that fades a full-screen CanvasGroup to opaque, loads the chosen
 * scene, then fades back to clear.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneSelecter : MonoBehaviour
{
    [SerializeField] private CanvasGroup m_FadeGroup;

    public static SceneSelecter I { get; private set; }

    private void Awake()
    {
        if (I != null)
        {
            Destroy(gameObject);
            return;
        }
        I = this;
        DontDestroyOnLoad(gameObject);
    }

    // 暗転してからシーンを読み込み、明ける
    public void ChangeScene(SCENE _scene, float _fadeTime)
    {
        // SetUpdate(true) runs both tweens on unscaled time, so a paused game still fades; the
        // group survives the load because its object is kept.
        m_FadeGroup.DOFade(1f, _fadeTime).SetUpdate(true).OnComplete(() =>
        {
            SceneManager.LoadScene(CommonDefine.GetSceneString(_scene));
            m_FadeGroup.DOFade(0f, _fadeTime).SetUpdate(true);
        });
    }
}
