/*
 * Singleton message line kept across scenes: AddText shows a text and arms a countdown, and Update
 * hides it when the countdown ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class CommonDialog : MonoBehaviour
{
    [SerializeField] private Text m_MessageText;

    float m_Timer = 0f;

    public static CommonDialog I { get; private set; }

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

    /// <summary>
    /// A new call replaces the text and restarts the countdown; with _time zero or less the text
    /// stays shown, since Update only acts while the timer is positive.
    /// </summary>
    public void AddText(string _text, float _time = 2f)
    {
        m_MessageText.text = _text;
        m_MessageText.gameObject.SetActive(true);
        m_Timer = _time;
    }

    // ポーズ中も消える
    private void Update()
    {
        if (m_Timer <= 0f)
        {
            return;
        }
        m_Timer -= Time.unscaledDeltaTime;
        if (m_Timer <= 0f)
        {
            m_MessageText.gameObject.SetActive(false);
        }
    }
}
