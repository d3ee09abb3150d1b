// Stands in for the Unity engine: GameObject, Component, Transform and RectTransform — the hierarchy,
// activation, components and world values that follow the parent chain.
// Plain: no rendering; a RectTransform's anchoredPosition is simply its local x, y (anchors are not modelled).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal bool m_Kept;

        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object", false) { }
        public GameObject(string _name) : this(_name, false) { }

        internal GameObject(string _name, bool _rect)
        {
            name = _name;
            transform = _rect ? new RectTransform() : new Transform();
            Attach(transform);
            EngineLoop.Register(this);
        }

        public Transform transform { get; private set; }
        public GameObject gameObject => this;
        public bool activeSelf => m_ActiveSelf;
        /// <summary>
        /// A destroyed object reads as inactive here, where Unity throws a
        /// MissingReferenceException on access.
        /// </summary>
        public bool activeInHierarchy => !m_Destroyed && m_ActiveSelf && (transform.m_Parent == null || transform.m_Parent.gameObject.activeInHierarchy);

        public void SetActive(bool _value)
        {
            // A call on a destroyed object is silently ignored here, while Unity throws a
            // MissingReferenceException.
            if (m_ActiveSelf == _value || m_Destroyed) return;
            m_ActiveSelf = _value;
            EngineLoop.RefreshTree(this);
        }

        /// <summary>
        /// An undefined tag just compares unequal here, while Unity reports an error for a tag that
        /// is not defined.
        /// </summary>
        public bool CompareTag(string _tag) => tag == _tag;

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components) if (c is T) return (T)(object)c;
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in m_Components) if (c is T) list.Add((T)(object)c);
            return list.ToArray();
        }

        // As in Unity, without includeInactive only active objects are searched (the object itself included).
        public T GetComponentInChildren<T>(bool _includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(_includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool _includeInactive = false)
        {
            var list = new List<T>();
            Collect(this, _includeInactive, list);
            return list.ToArray();
        }

        static void Collect<T>(GameObject _go, bool _includeInactive, List<T> _list)
        {
            if (!_includeInactive && !_go.activeInHierarchy) return;
            foreach (Component c in _go.m_Components) if (c is T) _list.Add((T)(object)c);
            foreach (Transform child in _go.transform.m_Children) Collect(child.gameObject, _includeInactive, _list);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.m_Parent)
            {
                T c = t.gameObject.activeInHierarchy ? t.gameObject.GetComponent<T>() : default(T);
                if (c != null) return c;
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        // Adding a behaviour to an active object wakes it at once (Awake, OnEnable), as in Unity.
        public Component AddComponent(Type _type)
        {
            if (_type == typeof(RectTransform)) MakeRect();
            if (typeof(Transform).IsAssignableFrom(_type)) return transform;
            foreach (RequireComponent r in _type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (r.m_Type0 == typeof(RectTransform)) MakeRect();
                else if (!m_Components.Exists(c => r.m_Type0.IsInstanceOfType(c))) AddComponent(r.m_Type0);
            }
            var added = (Component)Activator.CreateInstance(_type, true);
            Attach(added);
            if (added is MonoBehaviour) EngineLoop.Refresh((MonoBehaviour)added);
            return added;
        }

        internal void Attach(Component _c)
        {
            _c.m_GameObject = this;
            m_Components.Add(_c);
            EngineLoop.AddComponent(_c);
        }

        // UI objects use a RectTransform in place of the Transform.
        void MakeRect()
        {
            Transform old = transform;
            if (old is RectTransform) return;
            var r = new RectTransform { m_GameObject = this, m_LocalPosition = old.m_LocalPosition, m_LocalRotation = old.m_LocalRotation, m_LocalScale = old.m_LocalScale, m_Parent = old.m_Parent };
            if (old.m_Parent != null) old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = r;
            foreach (Transform child in old.m_Children) { child.m_Parent = r; r.m_Children.Add(child); }
            m_Components[m_Components.IndexOf(old)] = r;
            transform = r;
            old.m_Destroyed = true;
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject.transform;
        public override string name { get => m_GameObject.name; set => m_GameObject.name = value; }

        public bool CompareTag(string _tag) => m_GameObject.CompareTag(_tag);
        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
        public T GetComponentInChildren<T>(bool _includeInactive = false) => m_GameObject.GetComponentInChildren<T>(_includeInactive);
        public T[] GetComponentsInChildren<T>(bool _includeInactive = false) => m_GameObject.GetComponentsInChildren<T>(_includeInactive);
        public T GetComponentInParent<T>() => m_GameObject.GetComponentInParent<T>();
    }

    public class Transform : Component, IEnumerable
    {
        internal Vector3 m_LocalPosition;
        internal Quaternion m_LocalRotation = Quaternion.identity;
        internal Vector3 m_LocalScale = Vector3.one;
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();

        internal Transform() { }

        public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
        public Quaternion localRotation { get => m_LocalRotation; set => m_LocalRotation = value; }
        public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }
        public Vector3 localEulerAngles { get => m_LocalRotation.eulerAngles; set => m_LocalRotation = Quaternion.Euler(value); }

        public Vector3 position
        {
            get => m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition);
            set => m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation;
            set => m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 lossyScale => m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale);
        public Vector3 up => rotation * Vector3.up;
        public Transform parent { get => m_Parent; set => SetParent(value, true); }

        Vector3 TransformPoint(Vector3 _p)
        {
            Vector3 local = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, _p);
            return m_Parent == null ? local : m_Parent.TransformPoint(local);
        }

        Vector3 InverseTransformPoint(Vector3 _p)
        {
            if (m_Parent != null) _p = m_Parent.InverseTransformPoint(_p);
            return Div(Quaternion.Inverse(m_LocalRotation) * (_p - m_LocalPosition), m_LocalScale);
        }

        static Vector3 Div(Vector3 _a, Vector3 _b) => new Vector3(Div(_a.x, _b.x), Div(_a.y, _b.y), Div(_a.z, _b.z));
        static float Div(float _a, float _b) => Math.Abs(_b) < 1E-12f ? 0f : _a / _b;

        public void SetParent(Transform _parent) => SetParent(_parent, true);

        // Moving in or out of an inactive parent sends OnEnable/OnDisable (and Awake the first time).
        public void SetParent(Transform _parent, bool _worldPositionStays)
        {
            Reparent(_parent, _worldPositionStays);
            EngineLoop.RefreshTree(gameObject);
        }

        internal void Reparent(Transform _parent, bool _worldPositionStays)
        {
            if (_parent == null) _parent = null;
            for (Transform t = _parent; t != null; t = t.m_Parent) if (t == this) return;
            Vector3 wp = position, ws = lossyScale;
            Quaternion wr = rotation;
            if (m_Parent != null) m_Parent.m_Children.Remove(this);
            m_Parent = _parent;
            if (_parent != null) _parent.m_Children.Add(this);
            if (!_worldPositionStays) return;
            position = wp;
            rotation = wr;
            m_LocalScale = Div(ws, _parent == null ? Vector3.one : _parent.lossyScale);
        }

        // Space.Self, as Unity's default.
        public void Translate(float _x, float _y, float _z) { position += rotation * new Vector3(_x, _y, _z); }
        public void Rotate(Vector3 _eulers) { m_LocalRotation = m_LocalRotation * Quaternion.Euler(_eulers); }

        // By index, as Unity's, so destroying children while enumerating is safe.
        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < m_Children.Count; i++) yield return m_Children[i];
        }
    }

    public sealed class RectTransform : Transform
    {
        internal RectTransform() { }

        public Vector2 anchoredPosition
        {
            get => new Vector2(m_LocalPosition.x, m_LocalPosition.y);
            set => m_LocalPosition = new Vector3(value.x, value.y, m_LocalPosition.z);
        }
    }
}
