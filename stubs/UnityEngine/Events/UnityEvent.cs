// Stand-in for the Unity engine (UnityEngine.Events): UnityAction delegates and UnityEvent with its listeners.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    /// <summary>
    /// Listeners saved with the scene (a target object and a method name, copied and pointed at the copies by
    /// Instantiate) and listeners added at run time, called in that order.
    /// </summary>
    [Serializable]
    public abstract class UnityEventBase
    {
        [Serializable]
        internal class PersistentCall
        {
            public Object target;
            public string methodName;
            public object argument;
        }

        internal List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

        /// <summary>Adds a listener as the Inspector saves it (not a Unity member outside the editor).</summary>
        public void AddPersistentListener(Object target, string methodName, object argument = null)
        {
            m_PersistentCalls.Add(new PersistentCall { target = target, methodName = methodName, argument = argument });
        }

        protected void InvokePersistent(object dynamicArgument)
        {
            foreach (PersistentCall call in m_PersistentCalls.ToArray())
            {
                if (call.target == null) continue;
                object target = call.target;
                Engine.CallMessage(target, call.methodName, call.argument ?? dynamicArgument);
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        [NonSerialized] List<UnityAction> m_calls = new List<UnityAction>();

        List<UnityAction> Calls { get { return m_calls ?? (m_calls = new List<UnityAction>()); } }

        public void AddListener(UnityAction call) { Calls.Add(call); }
        public void RemoveAllListeners() { Calls.Clear(); }

        public void Invoke()
        {
            InvokePersistent(null);
            foreach (UnityAction call in Calls.ToArray()) call();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        [NonSerialized] List<UnityAction<T0>> m_calls = new List<UnityAction<T0>>();

        List<UnityAction<T0>> Calls { get { return m_calls ?? (m_calls = new List<UnityAction<T0>>()); } }

        public void AddListener(UnityAction<T0> call) { Calls.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { Calls.Remove(call); }

        public void Invoke(T0 arg0)
        {
            InvokePersistent(arg0);
            foreach (UnityAction<T0> call in Calls.ToArray()) call(arg0);
        }
    }
}
