/*
 * Sets m_CantTouch on every listed TouchController, turning all their pointer handling off or on
 * together.
 */
using UnityEngine;

public class MultiTouchReciever : MonoBehaviour
{
    [SerializeField]
    private TouchController[] m_TouchControllers;

    public void TouchCantOnOff(bool _cant)
    {
        for (int i = 0; i < m_TouchControllers.Length; i++)
        {
            m_TouchControllers[i].m_CantTouch = _cant;
        }
    }
}
