// Stands in for the Unity engine: Behaviour, MonoBehaviour (coroutines, Invoke) and the yield instructions.
// Plain: the life-cycle messages are found by name and sent by EngineLoop, as Unity's player loop does.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;

        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (this is MonoBehaviour) EngineLoop.Refresh((MonoBehaviour)this);   // OnEnable / OnDisable
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal bool m_Live;       // OnEnable sent and no OnDisable since
        internal bool m_Started;
        internal List<Coroutine> m_Coroutines;

        // Runs to its first yield at once; stops when the object is deactivated or destroyed.
        public Coroutine StartCoroutine(IEnumerator _routine) => EngineLoop.StartCoroutine(this, _routine);
        public void StopCoroutine(Coroutine _routine) { if (_routine != null) _routine.m_Done = true; }

        public void Invoke(string _methodName, float _time) { EngineLoop.Invoke(this, _methodName, _time); }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Routine;
        internal bool m_Done;
        internal double m_ResumeAt;
        internal Coroutine m_WaitFor;
        internal int m_Frame;

        internal Coroutine(MonoBehaviour _owner, IEnumerator _routine)
        {
            m_Owner = _owner;
            m_Routine = _routine;
        }
    }

    // Reusable: the wait starts when it is yielded, in scaled time.
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float _seconds) { m_Seconds = _seconds; }
    }
}
