// Stand-in for the Unity engine (UnityEngine): coroutines and the instructions they yield.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Waits the given seconds of game (scaled) time.</summary>
    public sealed class WaitForSeconds
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame { }
    public sealed class WaitForFixedUpdate { }

    /// <summary>A yield that waits while keepWaiting is true, checked once a frame.</summary>
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    /// <summary>Waits the given seconds of real (unscaled) time.</summary>
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float m_until;
        public WaitForSecondsRealtime(float time) { m_until = Time.realtimeSinceStartup + time; }
        public override bool keepWaiting { get { return Time.realtimeSinceStartup < m_until; } }
    }

    /// <summary>A scene load in progress; done once the scene has loaded.</summary>
    public class AsyncOperation
    {
        internal bool m_done;
        public bool isDone { get { return m_done; } }
        internal void Complete() { m_done = true; }
    }

    /// <summary>A running coroutine: a stack of enumerators (a yielded IEnumerator runs nested) and what it waits for.</summary>
    public sealed class Coroutine
    {
        internal readonly MonoBehaviour m_owner;
        internal readonly string m_methodName;
        internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        internal object m_waitFor;
        internal float m_waitUntil;
        internal int m_yieldFrame;
        internal bool m_done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            m_owner = owner;
            m_methodName = methodName;
            m_stack.Push(routine);
        }
    }
}
