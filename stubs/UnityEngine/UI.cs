// Stands in for Unity's UI (UnityEngine.UI), UnityEvent (UnityEngine.Events) and the pointer-event
// interfaces (UnityEngine.EventSystems). Plain: state only, no canvas or layout; the host is the event
// system (it calls the pointer handlers itself) and sets a slider's value, which fires onValueChanged.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 _arg0);

    // Listeners added at run time are not serialized, so Instantiate gives the copy an empty event, as Unity does.
    [Serializable]
    public class UnityEvent
    {
        readonly List<UnityAction> m_Calls = new List<UnityAction>();

        public void Invoke() { foreach (UnityAction a in m_Calls.ToArray()) a(); }
    }

    [Serializable]
    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> m_Calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> _call) { m_Calls.Add(_call); }
        public void Invoke(T0 _arg0) { foreach (UnityAction<T0> a in m_Calls.ToArray()) a(_arg0); }
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;

        public RectTransform rectTransform => transform as RectTransform;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    [RequireComponent(typeof(RectTransform))]
    public class Slider : Behaviour
    {
        [Serializable]
        public class SliderEvent : Events.UnityEvent<float> { }

        [SerializeField] float m_Value;
        [SerializeField] SliderEvent m_OnValueChanged = new SliderEvent();

        public SliderEvent onValueChanged => m_OnValueChanged;

        // Kept within 0..1 (Unity's default range); a change fires onValueChanged, as in Unity.
        public float value
        {
            get => m_Value;
            set
            {
                float v = Mathf.Clamp01(value);
                if (v == m_Value) return;
                m_Value = v;
                m_OnValueChanged.Invoke(v);
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData _eventData);
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData _eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData _eventData);
    }
}
