// Stands in for the Unity engine's player loop (stand-in only, not a Unity API): scenes built by registered
// builders, the life-cycle messages, coroutines, Invoke, plain trigger physics and the end-of-frame destroys;
// also Time and SceneManager. Plain: one frame is Start, Update, coroutines and Invokes, Tick (tweens),
// LateUpdate, Rigidbody2D velocity, trigger circles, destroys, then a requested scene load. An exception in
// game code is logged and the frame goes on, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        sealed class Pending { public Object m_Target; public MonoBehaviour m_Owner; public MethodInfo m_Method; public double m_At; public bool m_Done; }

        static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<Collider2D> s_Colliders = new List<Collider2D>();
        static readonly List<Rigidbody2D> s_Bodies = new List<Rigidbody2D>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<Pending> s_Invokes = new List<Pending>();
        static readonly List<Pending> s_Destroys = new List<Pending>();
        static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();
        static readonly Dictionary<Collider2D, long> s_Ids = new Dictionary<Collider2D, long>();
        static HashSet<long> s_Touching = new HashSet<long>();
        static long s_NextId;
        static string s_PendingScene;
        static int s_Deferring, s_Frame;

        public static event Action<float, float> Tick;
        public static event Action Resetting;

        public static string CurrentScene { get; private set; }

        public static void RegisterScene(string _name, Action _builder) { s_Scenes[_name] = _builder; }

        // Destroys every root object not kept with DontDestroyOnLoad, then builds the scene; its objects wake
        // (Awake, OnEnable) only once the builder has set them all up, as Unity deserializes before Awake.
        public static void LoadScene(string _name)
        {
            Action builder;
            if (!s_Scenes.TryGetValue(_name, out builder))
            {
                Debug.LogError("Scene '" + _name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (GameObject go in s_Objects.ToArray()) if (!go.m_Destroyed && go.transform.m_Parent == null && !go.m_Kept) DestroyNow(go);
            Compact();
            CurrentScene = _name;
            s_Deferring++;
            try { builder(); }
            finally { s_Deferring--; }
            if (s_Deferring == 0) foreach (GameObject go in s_Objects.ToArray()) RefreshObject(go);
        }

        internal static void RequestScene(string _name) { s_PendingScene = _name; }

        /// <summary>
        /// Unity sends FixedUpdate and runs its physics step, trigger messages included, before
        /// Update; this frame never sends FixedUpdate and checks triggers only after LateUpdate.
        /// </summary>
        public static void RunFrame(float _deltaTime)
        {
            s_Frame++;
            Time.unscaledDeltaTime = _deltaTime;
            Time.deltaTime = _deltaTime * Time.timeScale;
            Time.s_Time += Time.deltaTime;
            RunStarts();
            foreach (MonoBehaviour b in s_Behaviours.ToArray())
            {
                if (b.m_Live && !b.m_Started) Start(b);
                if (b.m_Live) Call(b, "Update");
            }
            RunCoroutines();
            RunInvokes();
            Tick?.Invoke(Time.deltaTime, Time.unscaledDeltaTime);
            RunStarts();
            foreach (MonoBehaviour b in s_Behaviours.ToArray()) if (b.m_Live && b.m_Started) Call(b, "LateUpdate");
            foreach (Rigidbody2D rb in s_Bodies.ToArray())
            {
                // Bodies move by velocity alone here, while Unity's physics also applies gravity,
                // forces and collisions to dynamic bodies.
                if (!rb.m_Destroyed && rb.gameObject.activeInHierarchy) rb.transform.position += (Vector3)(rb.velocity * Time.deltaTime);
            }
            RunStarts();
            Triggers();
            for (bool any = true; any;)
            {
                any = false;
                foreach (Pending p in s_Destroys.ToArray())
                {
                    if (p.m_Done || Time.s_Time < p.m_At) continue;
                    p.m_Done = any = true;
                    DestroyNow(p.m_Target);
                }
                s_Destroys.RemoveAll(p => p.m_Done);
            }
            Compact();
            if (s_PendingScene == null) return;
            string scene = s_PendingScene;
            s_PendingScene = null;
            LoadScene(scene);
        }

        public static void RunSeconds(float _seconds)
        {
            for (int i = (int)Math.Round(_seconds * 30.0); i > 0; i--) RunFrame(1f / 30f);
        }

        // For tests: everything is destroyed (kept objects too) and all pending work dropped.
        public static void Reset()
        {
            foreach (GameObject go in s_Objects.ToArray()) if (!go.m_Destroyed && go.transform.m_Parent == null) DestroyNow(go);
            foreach (IList l in new IList[] { s_Objects, s_Behaviours, s_Colliders, s_Bodies, s_Coroutines, s_Invokes, s_Destroys }) l.Clear();
            s_Ids.Clear();
            s_Touching.Clear();
            s_PendingScene = null;
            s_Deferring = 0;
            CurrentScene = null;
            Time.timeScale = 1f;
            Time.deltaTime = Time.unscaledDeltaTime = 0f;
            Time.s_Time = 0;
            Resetting?.Invoke();
        }

        public static IEnumerable<GameObject> AllObjects() => s_Objects.FindAll(g => !g.m_Destroyed);

        // ---- the life cycle ----

        internal static void Register(GameObject _go) { s_Objects.Add(_go); }

        internal static void AddComponent(Component _c)
        {
            if (_c is MonoBehaviour) s_Behaviours.Add((MonoBehaviour)_c);
            else if (_c is Collider2D) s_Colliders.Add((Collider2D)_c);
            else if (_c is Rigidbody2D) s_Bodies.Add((Rigidbody2D)_c);
        }

        internal static void RefreshTree(GameObject _go)
        {
            RefreshObject(_go);
            foreach (Transform child in _go.transform.m_Children.ToArray()) RefreshTree(child.gameObject);
        }

        static void RefreshObject(GameObject _go)
        {
            if (!_go.m_Destroyed) foreach (Component c in _go.m_Components.ToArray()) if (c is MonoBehaviour) Refresh((MonoBehaviour)c);
        }

        // Awake the first time the object is active in the hierarchy (not while a scene is being built), then
        // OnEnable/OnDisable as "enabled and active" changes; deactivating the object stops its coroutines.
        internal static void Refresh(MonoBehaviour _b)
        {
            if (_b.m_Destroyed) return;
            if (!_b.m_Awoken && s_Deferring == 0 && _b.gameObject.activeInHierarchy)
            {
                _b.m_Awoken = true;
                Call(_b, "Awake");
                if (_b.m_Destroyed) return;
            }
            bool active = _b.gameObject.activeInHierarchy, live = active && _b.m_Awoken && _b.enabled;
            if (live != _b.m_Live)
            {
                _b.m_Live = live;
                Call(_b, live ? "OnEnable" : "OnDisable");
            }
            if (!active) StopCoroutines(_b);
        }

        static void RunStarts()
        {
            foreach (MonoBehaviour b in s_Behaviours.ToArray()) if (b.m_Live && !b.m_Started) Start(b);
        }

        static void Start(MonoBehaviour _b)
        {
            _b.m_Started = true;
            Call(_b, "Start");
        }

        // By name, private or public, the most derived declaration first (so `new` methods count).
        static MethodInfo Find(Type _type, string _name)
        {
            string key = _type.FullName + ":" + _name;
            MethodInfo found;
            if (s_Methods.TryGetValue(key, out found)) return found;
            for (Type t = _type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != _name || m.IsGenericMethodDefinition) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0 && found == null) found = m;
                    if (ps.Length == 1 && ps[0].ParameterType == typeof(Collider2D) && _name == "OnTriggerEnter2D") found = m;
                }
            }
            return s_Methods[key] = found;
        }

        static void Call(MonoBehaviour _b, string _name, object _arg = null)
        {
            MethodInfo m = Find(_b.GetType(), _name);
            // The return value is dropped, so an IEnumerator Start only builds its enumerator and
            // its body never runs, whereas Unity runs such a Start as a coroutine.
            if (m != null) Invoke(m, _b, m.GetParameters().Length == 0 ? null : new[] { _arg });
        }

        static void Invoke(MethodInfo _m, object _target, object[] _args)
        {
            try { _m.Invoke(_target, _args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
        }

        // ---- coroutines and Invoke ----

        internal static Coroutine StartCoroutine(MonoBehaviour _owner, IEnumerator _routine)
        {
            if (_routine == null) return null;
            if (!_owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + _owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(_owner, _routine);
            if (_owner.m_Coroutines == null) _owner.m_Coroutines = new List<Coroutine>();
            _owner.m_Coroutines.RemoveAll(x => x.m_Done);
            _owner.m_Coroutines.Add(c);
            s_Coroutines.Add(c);
            Step(c);
            return c;
        }

        static void StopCoroutines(MonoBehaviour _b)
        {
            if (_b.m_Coroutines == null) return;
            foreach (Coroutine c in _b.m_Coroutines) c.m_Done = true;
            _b.m_Coroutines.Clear();
        }

        // Runs to the next yield: null waits a frame, WaitForSeconds scaled time, a Coroutine its end.
        static void Step(Coroutine _c)
        {
            _c.m_Frame = s_Frame;
            try { if (!_c.m_Routine.MoveNext()) _c.m_Done = true; }
            catch (Exception e) { Debug.LogException(e); _c.m_Done = true; }
            if (_c.m_Done) return;
            object y = _c.m_Routine.Current;
            // Any other yielded value, such as a nested IEnumerator or a WaitUntil, only waits one
            // frame here; Unity runs a yielded IEnumerator as a nested coroutine and holds a
            // custom yield instruction until it stops waiting.
            _c.m_ResumeAt = y is WaitForSeconds ? Time.s_Time + ((WaitForSeconds)y).m_Seconds - 1E-6 : 0;
            _c.m_WaitFor = y as Coroutine;
        }

        static void RunCoroutines()
        {
            foreach (Coroutine c in s_Coroutines.ToArray())
            {
                if (c.m_Done || c.m_Frame == s_Frame || Time.s_Time < c.m_ResumeAt || (c.m_WaitFor != null && !c.m_WaitFor.m_Done)) continue;
                Step(c);
            }
            s_Coroutines.RemoveAll(c => c.m_Done);
        }

        internal static void Invoke(MonoBehaviour _owner, string _name, float _time)
        {
            MethodInfo m = Find(_owner.GetType(), _name);
            if (m == null) Debug.LogError("Trying to Invoke method: " + _owner.GetType().Name + "." + _name + " couldn't be called.");
            else s_Invokes.Add(new Pending { m_Owner = _owner, m_Method = m, m_At = Time.s_Time + _time - 1E-6 });
        }

        static void RunInvokes()
        {
            foreach (Pending p in s_Invokes.ToArray())
            {
                if (p.m_Done || Time.s_Time < p.m_At) continue;
                p.m_Done = true;
                if (!p.m_Owner.m_Destroyed) Invoke(p.m_Method, p.m_Owner, null);
            }
            s_Invokes.RemoveAll(p => p.m_Done);
        }

        // ---- trigger circles: a pair that starts to overlap sends OnTriggerEnter2D to both objects ----

        static bool Usable(Collider2D _c) => !_c.m_Destroyed && _c.enabled && _c.gameObject.activeInHierarchy;

        /// <summary>
        /// Only OnTriggerEnter2D is sent here, for any two usable colliders on different objects,
        /// with or without a Rigidbody2D; Unity also sends OnTriggerStay2D, OnTriggerExit2D and
        /// collision messages, and needs a Rigidbody2D on one of the pair.
        /// </summary>
        static void Triggers()
        {
            List<Collider2D> list = s_Colliders.FindAll(Usable);
            int n = list.Count;
            var circles = new Vector3[n];   // x, y, radius
            var ids = new long[n];
            for (int i = 0; i < n; i++)
            {
                Vector3 p = list[i].transform.position, s = list[i].transform.lossyScale;
                // Every collider is treated as a circle centred on its transform, ignoring any
                // offset, while Unity uses the collider's own shape and offset.
                circles[i] = new Vector3(p.x, p.y, list[i].radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)));
                if (!s_Ids.TryGetValue(list[i], out ids[i])) s_Ids[list[i]] = ids[i] = ++s_NextId;
            }
            var now = new HashSet<long>();
            var enter = new List<KeyValuePair<Collider2D, Collider2D>>();
            for (int i = 0; i < n; i++)
            {
                for (int j = i + 1; j < n; j++)
                {
                    float dx = circles[i].x - circles[j].x, dy = circles[i].y - circles[j].y, r = circles[i].z + circles[j].z;
                    if (dx * dx + dy * dy >= r * r || ReferenceEquals(list[i].m_GameObject, list[j].m_GameObject)) continue;
                    long key = Math.Min(ids[i], ids[j]) << 32 | Math.Max(ids[i], ids[j]);
                    now.Add(key);
                    if (!s_Touching.Contains(key)) enter.Add(new KeyValuePair<Collider2D, Collider2D>(list[i], list[j]));
                }
            }
            s_Touching = now;
            foreach (var pair in enter)
            {
                if (!Usable(pair.Key) || !Usable(pair.Value)) continue;
                SendTrigger(pair.Key.gameObject, pair.Value);
                SendTrigger(pair.Value.gameObject, pair.Key);
            }
        }

        static void SendTrigger(GameObject _go, Collider2D _other)
        {
            foreach (Component c in _go.m_Components.ToArray())
            {
                var b = c as MonoBehaviour;
                // Only enabled behaviours get the message here, while Unity also sends trigger
                // messages to disabled behaviours.
                if (!ReferenceEquals(b, null) && b.m_Live) Call(b, "OnTriggerEnter2D", _other);
            }
        }

        // ---- destroying: OnDisable for the whole hierarchy, then OnDestroy for what was awake ----

        internal static void ScheduleDestroy(Object _obj, float _t)
        {
            if (_obj) s_Destroys.Add(new Pending { m_Target = _obj, m_At = Time.s_Time + _t - 1E-6 });
        }

        static void DestroyNow(Object _obj)
        {
            if (_obj.m_Destroyed) return;
            // Destroying a Transform destroys its whole object here, while Unity refuses to
            // destroy a Transform and reports an error.
            GameObject go = _obj is Transform ? ((Transform)_obj).gameObject : _obj as GameObject;
            if (!ReferenceEquals(go, null))
            {
                var all = new List<GameObject>();
                Collect(go, all);
                foreach (GameObject g in all) foreach (Component c in g.m_Components.ToArray()) Disable(c);
                foreach (GameObject g in all)
                {
                    foreach (Component c in g.m_Components.ToArray()) Finish(c);
                    g.m_Destroyed = true;
                }
                go.transform.m_Parent?.m_Children.Remove(go.transform);
                go.transform.m_Parent = null;
            }
            else if (_obj is Component)
            {
                Disable((Component)_obj);
                Finish((Component)_obj);
                ((Component)_obj).gameObject.m_Components.Remove((Component)_obj);
            }
            else _obj.m_Destroyed = true;
        }

        static void Collect(GameObject _go, List<GameObject> _all)
        {
            _all.Add(_go);
            foreach (Transform child in _go.transform.m_Children.ToArray()) Collect(child.gameObject, _all);
        }

        static void Disable(Component _c)
        {
            var b = _c as MonoBehaviour;
            if (ReferenceEquals(b, null) || !b.m_Live) return;
            b.m_Live = false;
            Call(b, "OnDisable");
        }

        static void Finish(Component _c)
        {
            if (_c.m_Destroyed) return;
            var b = _c as MonoBehaviour;
            if (!ReferenceEquals(b, null))
            {
                if (b.m_Awoken) Call(b, "OnDestroy");
                StopCoroutines(b);
            }
            _c.m_Destroyed = true;
        }

        static void Compact()
        {
            s_Objects.RemoveAll(g => g.m_Destroyed);
            s_Behaviours.RemoveAll(b => b.m_Destroyed);
            s_Colliders.RemoveAll(c => c.m_Destroyed && s_Ids.Remove(c) | true);
            s_Bodies.RemoveAll(b => b.m_Destroyed);
            s_Invokes.RemoveAll(p => p.m_Owner.m_Destroyed);
        }
    }

    public static class Time
    {
        internal static double s_Time;

        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // As in Unity, the load happens at the end of the frame.
        public static void LoadScene(string _sceneName) { EngineLoop.RequestScene(_sceneName); }
    }
}
