// Stands in for the Unity engine: UnityEngine.Object with Unity's null for destroyed objects, Instantiate
// (copying what Unity serializes), Destroy at the end of the frame, DontDestroyOnLoad, and the attributes.
// Plain: objects are plain C# instances; "assets" (sprites, clips, materials) are just named objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string m_Name = "";
        internal bool m_Destroyed;

        public virtual string name { get => m_Name; set => m_Name = value; }

        // A destroyed object is false and equals null, as in Unity.
        public static implicit operator bool(Object _o) => !ReferenceEquals(_o, null) && !_o.m_Destroyed;

        public static bool operator ==(Object _a, Object _b)
        {
            if (ReferenceEquals(_a, null)) return ReferenceEquals(_b, null) || _b.m_Destroyed;
            if (ReferenceEquals(_b, null)) return _a.m_Destroyed;
            return ReferenceEquals(_a, _b);
        }

        public static bool operator !=(Object _a, Object _b) => !(_a == _b);
        public override bool Equals(object _o) => (_o == null || _o is Object) && this == (Object)_o;
        public override int GetHashCode() => base.GetHashCode();
        /// <summary>
        /// Unity prints the full type name with its namespace, such as "(UnityEngine.GameObject)";
        /// this stub gives only the short name.
        /// </summary>
        public override string ToString() => name + " (" + GetType().Name + ")";

        public static void Destroy(Object _obj, float _t = 0f) { EngineLoop.ScheduleDestroy(_obj, _t); }

        /// <summary>
        /// Unity applies DontDestroyOnLoad only to a root object or a component on one, and warns
        /// otherwise. This stub instead keeps the whole hierarchy by marking its root.
        /// </summary>
        public static void DontDestroyOnLoad(Object _target)
        {
            GameObject go = _target is Component ? ((Component)_target).gameObject : _target as GameObject;
            if (!go) return;
            Transform t = go.transform;
            while (t.m_Parent != null) t = t.m_Parent;
            t.gameObject.m_Kept = true;
        }

        /// <summary>
        /// Unity also has Instantiate(original) with no parent or position, which this stub lacks.
        /// </summary>
        public static T Instantiate<T>(T _original, Transform _parent) where T : Object => Clone(_original, _parent, false, false, Vector3.zero, Quaternion.identity);
        public static T Instantiate<T>(T _original, Transform _parent, bool _worldPositionStays) where T : Object => Clone(_original, _parent, _worldPositionStays, false, Vector3.zero, Quaternion.identity);
        public static T Instantiate<T>(T _original, Vector3 _position, Quaternion _rotation) where T : Object => Clone(_original, null, false, true, _position, _rotation);
        public static T Instantiate<T>(T _original, Vector3 _position, Quaternion _rotation, Transform _parent) where T : Object => Clone(_original, _parent, false, true, _position, _rotation);

        // Copies the whole hierarchy, places it, then wakes it if it is active in the hierarchy.
        static T Clone<T>(T _original, Transform _parent, bool _worldStays, bool _place, Vector3 _pos, Quaternion _rot) where T : Object
        {
            Object original = _original;
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original is Component ? ((Component)original).gameObject : original as GameObject;
            if (ReferenceEquals(src, null))
            {
                // This is a shallow copy: lists, arrays and class-valued fields of an asset stay
                // shared with the original, whereas Unity's Instantiate copies the serialized
                // fields.
                Object copy = (Object)original.MemberwiseClone();
                copy.name = original.name + "(Clone)";
                return (T)copy;
            }
            var map = new Dictionary<Object, Object>();
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root = CloneTree(src, map, pairs);
            root.name = src.name + "(Clone)";
            foreach (var p in pairs) Serial.CopyFields(p.Key, p.Value, map);
            Transform st = src.transform, rt = root.transform;
            if (_place || (_parent != null && !_worldStays)) rt.Reparent(_parent, false);
            if (_place)
            {
                rt.position = _pos;
                rt.rotation = _rot;
            }
            else if (_parent == null || _worldStays)
            {
                rt.m_LocalPosition = st.position;
                rt.m_LocalRotation = st.rotation;
                rt.m_LocalScale = st.lossyScale;
                if (_parent != null) rt.Reparent(_parent, true);
            }
            EngineLoop.RefreshTree(root);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject _src, Dictionary<Object, Object> _map, List<KeyValuePair<Component, Component>> _pairs)
        {
            var go = new GameObject(_src.name, _src.transform is RectTransform) { m_ActiveSelf = _src.m_ActiveSelf, tag = _src.tag, layer = _src.layer };
            Transform s = _src.transform, t = go.transform;
            t.m_LocalPosition = s.m_LocalPosition;
            t.m_LocalRotation = s.m_LocalRotation;
            t.m_LocalScale = s.m_LocalScale;
            _map[_src] = go;
            _map[s] = t;
            foreach (Component c in _src.m_Components.ToArray())
            {
                if (c is Transform || c.m_Destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(copy);
                _map[c] = copy;
                _pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            foreach (Transform child in s.m_Children.ToArray())
            {
                Transform ct = CloneTree(child.gameObject, _map, _pairs).transform;
                ct.m_Parent = t;
                t.m_Children.Add(ct);
            }
            return go;
        }
    }

    // What Unity's serializer sees: public or [SerializeField] fields (not readonly, not [NonSerialized]) of
    // serializable types: plain values, Unity objects and structs, 1-D arrays and lists, [Serializable] classes.
    static class Serial
    {
        static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

        internal static FieldInfo[] Fields(Type _type)
        {
            FieldInfo[] result;
            if (s_Fields.TryGetValue(_type, out result)) return result;
            var list = new List<FieldInfo>();
            for (Type t = _type; t != null && t != typeof(Object) && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && IsSerializable(f.FieldType)) list.Add(f);
                }
            }
            return s_Fields[_type] = list.ToArray();
        }

        internal static bool IsList(Type _t) => _t.IsGenericType && _t.GetGenericTypeDefinition() == typeof(List<>);
        static bool IsPlain(Type _t) => _t == typeof(string) || _t.IsPrimitive || _t.IsEnum || (_t.IsValueType && _t.Namespace == "UnityEngine");
        static bool IsElement(Type _t) => !_t.IsArray && !IsList(_t) && IsSerializable(_t);

        static bool IsSerializable(Type _t)
        {
            if (IsPlain(_t) || typeof(Object).IsAssignableFrom(_t)) return true;
            if (_t.IsArray) return _t.GetArrayRank() == 1 && IsElement(_t.GetElementType());
            if (IsList(_t)) return IsElement(_t.GetGenericArguments()[0]);
            return _t.Assembly == typeof(Object).Assembly && _t.IsDefined(typeof(SerializableAttribute), false) && !_t.IsAbstract;
        }

        internal static object New(Type _t)
        {
            try { return Activator.CreateInstance(_t, true); }
            catch (MissingMethodException) { return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(_t); }
        }

        internal static void CopyFields(object _src, object _dst, Dictionary<Object, Object> _map)
        {
            foreach (FieldInfo f in Fields(_src.GetType())) f.SetValue(_dst, Copy(f.GetValue(_src), f.FieldType, _map, 0));
        }

        // Arrays, lists and class values are copied, never shared; references into the copied hierarchy point
        // at the copy. As in Unity, null strings, arrays, lists and classes come back empty.
        static object Copy(object _v, Type _t, Dictionary<Object, Object> _map, int _depth)
        {
            if (_t == typeof(string)) return _v ?? "";
            if (IsPlain(_t)) return _v;
            Object o = _v as Object, m;
            if (typeof(Object).IsAssignableFrom(_t)) return !ReferenceEquals(o, null) && _map.TryGetValue(o, out m) ? m : o;
            if (_t.IsArray || IsList(_t))
            {
                Type e = _t.IsArray ? _t.GetElementType() : _t.GetGenericArguments()[0];
                var items = new List<object>();
                if (_v != null) foreach (object x in (IList)_v) items.Add(Copy(x, e, _map, _depth + 1));
                return Build(_t, e, items);
            }
            if (_depth > 10) return _t.IsValueType ? Activator.CreateInstance(_t) : null;
            object result = New(_t);
            if (_v != null) foreach (FieldInfo f in Fields(_t)) f.SetValue(result, Copy(f.GetValue(_v), f.FieldType, _map, _depth + 1));
            return result;
        }

        internal static object Build(Type _t, Type _element, List<object> _items)
        {
            IList r = _t.IsArray ? Array.CreateInstance(_element, _items.Count) : (IList)Activator.CreateInstance(_t);
            for (int i = 0; i < _items.Count; i++) { if (_t.IsArray) r[i] = _items[i]; else r.Add(_items[i]); }
            return r;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    /// <summary>
    /// Unity's Multiline also takes a line count; this stub has only the plain form.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class MultilineAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type m_Type0;
        /// <summary>
        /// Only one type can be given here; Unity's RequireComponent also has constructors taking
        /// two and three types.
        /// </summary>
        public RequireComponent(Type _requiredComponent) { m_Type0 = _requiredComponent; }
    }
}
