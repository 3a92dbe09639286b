// Stand-in for the Unity engine (UnityEngine): Component, Behaviour and MonoBehaviour (life cycle, coroutines, Invoke).
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] internal GameObject m_gameObject;
        [NonSerialized] internal bool m_awoken;
        [NonSerialized] internal bool m_live;

        public GameObject gameObject { get { Engine.CheckAlive(this); return m_gameObject; } }
        public Transform transform { get { return gameObject.transform; } }

        public override string name
        {
            get { return m_gameObject != null ? m_gameObject.name : base.name; }
            set { if (m_gameObject != null) m_gameObject.name = value; }
        }

        public bool CompareTag(string tag) { return gameObject.CompareTag(tag); }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return gameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }

        /// <summary>Whether the engine counts this component as enabled (Behaviours and Renderers can be switched off).</summary>
        internal virtual bool IsEnabled { get { return true; } }

        // The engine's own components hook into the life cycle through these.
        internal virtual void EngineAwake() { }
        internal virtual void EngineEnable() { }
        internal virtual void EngineDisable() { }
        internal virtual void EngineDestroy() { }
    }

    public class Behaviour : Component
    {
        internal bool m_enabled = true;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                Engine.CheckAlive(this);
                if (m_enabled == value) return;
                m_enabled = value;
                Engine.EnabledChanged(this);
            }
        }

        public bool isActiveAndEnabled { get { return m_live; } }

        internal override bool IsEnabled { get { return m_enabled; } }
    }

    /// <summary>A script: Unity messages by name, coroutines and Invoke.</summary>
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool m_started;
        [NonSerialized] internal Action m_update, m_lateUpdate, m_fixedUpdate, m_onGUI;

        public static void print(object message) { Debug.Log(message); }

        internal override void EngineAwake() { Engine.CallMessage(this, "Awake"); }
        internal override void EngineEnable() { Engine.CallMessage(this, "OnEnable"); }
        internal override void EngineDisable() { Engine.CallMessage(this, "OnDisable"); }
        internal override void EngineDestroy() { Engine.CallMessage(this, "OnDestroy"); }

        #region Coroutines

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }

        /// <summary>Starts the coroutine method of that name (any visibility), so StopCoroutine(name) can stop it.</summary>
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            IEnumerator routine = Engine.CallCoroutineMethod(this, methodName, value);
            return routine == null ? null : Engine.StartCoroutine(this, routine, methodName);
        }

        public void StopCoroutine(Coroutine routine) { Engine.StopCoroutines(this, c => c == routine); }
        public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, c => c.m_methodName == methodName); }
        public void StopAllCoroutines() { Engine.StopCoroutines(this, c => true); }

        #endregion

        #region Invoke

        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1); }
        /// <summary>
        /// Invoke passes a repeat of -1, and Engine.ProcessInvokes calls once any entry whose
        /// repeat is zero or less, so a repeatRate of zero or below gives a single call here; Unity
        /// instead throws for a repeat rate that is not above a tiny positive minimum.
        /// </summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { Engine.CancelInvokes(this, null); }

        #endregion
    }
}
