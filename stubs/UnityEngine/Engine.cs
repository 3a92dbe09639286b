// Stand-in for the Unity engine (UnityEngine): the player loop. It keeps the live objects, runs the life cycle
// (Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy), coroutines, Invoke, delayed
// Destroy and scene loads. Engine is not a Unity class: the host drives frames through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static partial class Engine
    {
        public const float DefaultFrameTime = 1f / 60f;
        internal const int DontDestroyOnLoadHandle = -1;

        static readonly List<GameObject> s_objects = new List<GameObject>();
        static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        static readonly List<Invocation> s_invokes = new List<Invocation>();
        static readonly List<KeyValuePair<Object, float>> s_delayedDestroys = new List<KeyValuePair<Object, float>>();
        static readonly List<Object> s_destroyQueue = new List<Object>();
        static readonly Dictionary<string, MethodInfo[]> s_methods = new Dictionary<string, MethodInfo[]>();
        static int s_defer;
        static float s_fixedAccumulator;

        class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float time, repeat;
        }

        /// <summary>True while a frame runs.</summary>
        public static bool InFrame { get; private set; }
        internal static bool InFixedStep { get; private set; }

        /// <summary>Set by Application.Quit; the host ends when it sees it.</summary>
        public static bool QuitRequested { get; private set; }

        #region Host API

        /// <summary>Ends the running game as a quit would (OnApplicationQuit, OnDisable, OnDestroy), then clears the engine.</summary>
        public static void Reset()
        {
            SendToAll("OnApplicationQuit", null);
            foreach (GameObject go in new List<GameObject>(s_objects))
                if (!go.m_destroyed && go.Transform.m_parent == null) DestroyNow(go);
            s_objects.Clear();
            s_behaviours.Clear();
            s_coroutines.Clear();
            s_invokes.Clear();
            s_delayedDestroys.Clear();
            s_destroyQueue.Clear();
            s_defer = 0;
            s_fixedAccumulator = 0;
            s_scenes.Clear();
            s_activeScene = null;
            s_pendingLoad = null;
            s_pendingOperation = null;
            QuitRequested = false;
            InFrame = false;
            Time.Reset();
            Input.Reset();
            Screen.Reset();
            PlayerPrefs.Reload();
            Resources.Clear();
            LayerMask.Reset();
            Debug.Clear();
            SceneManager.ClearEvents();
            ResetPhysics();
            ResetRendering();
            ResetUI();
            ResetSdks();
        }

        /// <summary>Runs one frame of dt seconds of real time.</summary>
        public static void Frame(float dt = DefaultFrameTime)
        {
            InFrame = true;
            try
            {
                Time.Advance(dt);
                Input.BeginFrame();
                RunStarts();
                FixedSteps();
                DispatchMouse();
                foreach (MonoBehaviour mb in s_behaviours.ToArray())
                    if (mb.m_update != null && mb.m_live && mb.m_started) Safe(mb.m_update);
                ProcessInvokes();
                ResumeCoroutines(Phase.Update);
                // Scripts made during Update or by a coroutine start now, with the coroutines, not a frame later.
                RunStarts();
                StepAnimators();
                foreach (MonoBehaviour mb in s_behaviours.ToArray())
                    if (mb.m_lateUpdate != null && mb.m_live && mb.m_started) Safe(mb.m_lateUpdate);
                RunGUI();
                CheckVisibility();
                ResumeCoroutines(Phase.EndOfFrame);
                ProcessDestroys();
                if (s_pendingLoad != null)
                {
                    string scene = s_pendingLoad;
                    s_pendingLoad = null;
                    DoLoad(scene);
                }
                Input.EndFrame();
            }
            finally { InFrame = false; }
        }

        /// <summary>Runs frames of 1/60 s for the given seconds of real time.</summary>
        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / DefaultFrameTime));
            for (int i = 0; i < frames && !QuitRequested; i++) Frame(DefaultFrameTime);
        }

        /// <summary>Builds objects as a scene file would: Awake and OnEnable run once the build is done and the fields are set.</summary>
        public static void Deferred(Action build)
        {
            s_defer++;
            try { build(); }
            finally
            {
                if (--s_defer == 0) ActivateAll();
            }
        }

        /// <summary>Makes the root object a prefab: an asset outside every scene that only Instantiate copies come to life from.</summary>
        public static GameObject MakeAsset(GameObject go)
        {
            bool was = go.activeInHierarchy;
            go.m_isAsset = true;
            go.m_sceneHandle = 0;
            ActivationChanged(go, was);
            return go;
        }

        internal static void Quit()
        {
            if (QuitRequested) return;
            QuitRequested = true;
            SendToAll("OnApplicationQuit", null);
            PlayerPrefs.Save();
        }

        #endregion

        #region Objects

        internal static void CheckAlive(Object o)
        {
            if (o.m_destroyed)
                throw new MissingReferenceException("The object of type '" + o.GetType().Name + "' has been destroyed but you are still trying to access it.");
        }

        /// <summary>Registers a new object (with its hierarchy) and, unless a build is deferred, brings it to life.</summary>
        internal static void Register(GameObject go, bool withChildren)
        {
            AddObject(go, withChildren);
            if (s_defer == 0 && go.activeInHierarchy) Activate(go);
        }

        static void AddObject(GameObject go, bool withChildren)
        {
            s_objects.Add(go);
            foreach (Component c in go.m_components) AddBehaviour(c);
            if (withChildren)
                foreach (Transform child in go.Transform.m_children) AddObject(child.m_gameObject, true);
        }

        internal static void ComponentAdded(Component c)
        {
            AddBehaviour(c);
            if (s_defer == 0 && c.m_gameObject.activeInHierarchy) WakeAndEnable(c);
        }

        static void AddBehaviour(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null) return;
            mb.m_update = CreateAction(mb, "Update");
            mb.m_lateUpdate = CreateAction(mb, "LateUpdate");
            mb.m_onGUI = CreateAction(mb, "OnGUI");
            mb.m_fixedUpdate = CreateAction(mb, "FixedUpdate");
            s_behaviours.Add(mb);
        }

        static Action CreateAction(object target, string name)
        {
            foreach (MethodInfo m in FindMethods(target.GetType(), name))
                if (m.GetParameters().Length == 0 && m.ReturnType == typeof(void))
                    return (Action)Delegate.CreateDelegate(typeof(Action), target, m);
            return null;
        }

        /// <summary>Scene objects (active or not), prefabs excluded.</summary>
        internal static IEnumerable<GameObject> SceneObjects()
        {
            foreach (GameObject go in s_objects.ToArray())
                if (!go.m_destroyed && !go.IsAsset) yield return go;
        }

        /// <summary>Every object, prefabs and inactive ones included.</summary>
        internal static IEnumerable<GameObject> AllObjects()
        {
            foreach (GameObject go in s_objects.ToArray())
                if (!go.m_destroyed) yield return go;
        }

        /// <summary>Objects of the type on active GameObjects (disabled components included).</summary>
        internal static IEnumerable<Object> FindActive(Type type)
        {
            foreach (GameObject go in s_objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) { yield return go; continue; }
                foreach (Component c in go.m_components.ToArray())
                    if (!c.m_destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }

        /// <summary>The live components of a type, for the engine's own systems (physics, animation, rendering).</summary>
        internal static List<T> Live<T>() where T : Component
        {
            List<T> list = new List<T>();
            foreach (GameObject go in s_objects)
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.m_components)
                    if (c.m_live && c is T) list.Add((T)c);
            }
            return list;
        }

        #endregion

        #region Life cycle

        internal static void ActivationChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (now == wasActive) return;
            if (now) { if (s_defer == 0) Activate(go); }
            else Deactivate(go);
        }

        internal static void EnabledChanged(Component c)
        {
            if (s_defer > 0 || c.m_destroyed || !c.m_gameObject.activeInHierarchy) return;
            if (c.IsEnabled) WakeAndEnable(c);
            else if (c.m_live)
            {
                c.m_live = false;
                Safe(c.EngineDisable);
            }
        }

        static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.m_components.ToArray())
            {
                if (!go.activeInHierarchy) return;
                WakeAndEnable(c);
            }
            foreach (Transform child in go.Transform.m_children.ToArray()) Activate(child.m_gameObject);
        }

        static void ActivateAll()
        {
            foreach (GameObject go in s_objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.m_components.ToArray())
                    if (go.activeInHierarchy) WakeAndEnable(c);
            }
        }

        static void WakeAndEnable(Component c)
        {
            if (c.m_destroyed) return;
            if (!c.m_awoken)
            {
                c.m_awoken = true;
                Safe(c.EngineAwake);
            }
            if (!c.m_live && !c.m_destroyed && c.IsEnabled && c.m_gameObject.activeInHierarchy)
            {
                c.m_live = true;
                Safe(c.EngineEnable);
            }
        }

        static void Deactivate(GameObject go)
        {
            foreach (Component c in go.m_components.ToArray())
            {
                if (c.m_live)
                {
                    c.m_live = false;
                    Safe(c.EngineDisable);
                }
                if (c is MonoBehaviour) StopCoroutines((MonoBehaviour)c, co => true);
            }
            foreach (Transform child in go.Transform.m_children.ToArray()) Deactivate(child.m_gameObject);
        }

        static void RunStarts()
        {
            for (int pass = 0; pass < 16; pass++)
            {
                bool any = false;
                foreach (MonoBehaviour mb in s_behaviours.ToArray())
                {
                    if (!mb.m_live || mb.m_started || mb.m_destroyed || PendingDestroy(mb)) continue;
                    mb.m_started = true;
                    any = true;
                    IEnumerator routine = CallMessage(mb, "Start") as IEnumerator;
                    if (routine != null && !mb.m_destroyed && mb.m_gameObject.activeInHierarchy) StartCoroutine(mb, routine, null);
                }
                if (!any) return;
            }
        }

        /// <summary>Destroyed at the end of this frame (itself or an object above it): such a script gets no Start.</summary>
        static bool PendingDestroy(Component c)
        {
            if (s_destroyQueue.Contains(c)) return true;
            for (Transform t = c.m_gameObject.Transform; t != null; t = t.m_parent)
                if (s_destroyQueue.Contains(t.m_gameObject)) return true;
            return false;
        }

        static void FixedSteps()
        {
            s_fixedAccumulator += Time.deltaTime;
            while (s_fixedAccumulator >= Time.fixedDeltaTime - 1e-6f && Time.fixedDeltaTime > 0)
            {
                s_fixedAccumulator -= Time.fixedDeltaTime;
                InFixedStep = true;
                try
                {
                    foreach (MonoBehaviour mb in s_behaviours.ToArray())
                        if (mb.m_fixedUpdate != null && mb.m_live && mb.m_started) Safe(mb.m_fixedUpdate);
                    StepPhysics();
                    ResumeCoroutines(Phase.Fixed);
                }
                finally { InFixedStep = false; }
            }
        }

        static void SendToAll(string message, object arg)
        {
            foreach (MonoBehaviour mb in s_behaviours.ToArray())
                if (!mb.m_destroyed && mb.m_gameObject.activeInHierarchy)
                    CallMessage(mb, message, arg);
        }

        #endregion

        #region Destroy

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (t > 0) s_delayedDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
            else if (!s_destroyQueue.Contains(obj)) s_destroyQueue.Add(obj);
        }

        static void ProcessDestroys()
        {
            foreach (KeyValuePair<Object, float> pair in s_delayedDestroys.ToArray())
            {
                if (Time.time < pair.Value) continue;
                s_delayedDestroys.Remove(pair);
                if (!s_destroyQueue.Contains(pair.Key)) s_destroyQueue.Add(pair.Key);
            }
            while (s_destroyQueue.Count > 0)
            {
                Object o = s_destroyQueue[0];
                s_destroyQueue.RemoveAt(0);
                DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_destroyed) return;
            GameObject go = obj as GameObject;
            Component c = obj as Component;
            if (go != null)
            {
                if (go.activeInHierarchy) Deactivate(go);
                CallDestroy(go);
                Transform t = go.Transform;
                if (t.m_parent != null) t.m_parent.m_children.Remove(t);
                MarkDestroyed(go);
            }
            else if (c is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            }
            else if (c != null)
            {
                if (c.m_live)
                {
                    c.m_live = false;
                    Safe(c.EngineDisable);
                }
                if (c.m_awoken) Safe(c.EngineDestroy);
                ForgetComponent(c);
                c.m_gameObject.m_components.Remove(c);
            }
            else obj.m_destroyed = true;
        }

        static void CallDestroy(GameObject go)
        {
            foreach (Component c in go.m_components.ToArray())
                if (c.m_awoken && !c.m_destroyed) Safe(c.EngineDestroy);
            foreach (Transform child in go.Transform.m_children.ToArray()) CallDestroy(child.m_gameObject);
        }

        static void MarkDestroyed(GameObject go)
        {
            foreach (Transform child in go.Transform.m_children.ToArray()) MarkDestroyed(child.m_gameObject);
            foreach (Component c in go.m_components) ForgetComponent(c);
            go.m_destroyed = true;
            s_objects.Remove(go);
        }

        static void ForgetComponent(Component c)
        {
            c.m_destroyed = true;
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null) return;
            s_behaviours.Remove(mb);
            StopCoroutines(mb, co => true);
            CancelInvokes(mb, null);
        }

        #endregion

        #region Messages

        /// <summary>The instance methods of that name, of any visibility, most derived first.</summary>
        internal static MethodInfo[] FindMethods(Type type, string name)
        {
            string key = type.AssemblyQualifiedName + ":" + name;
            MethodInfo[] found;
            if (s_methods.TryGetValue(key, out found)) return found;
            List<MethodInfo> list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && !m.IsAbstract && !m.ContainsGenericParameters && m.GetParameters().Length <= 1 && !list.Exists(x => x.GetBaseDefinition() == m.GetBaseDefinition()))
                        list.Add(m);
            found = list.ToArray();
            s_methods[key] = found;
            return found;
        }

        static MethodInfo Pick(MethodInfo[] methods, object arg, out object[] args)
        {
            foreach (MethodInfo m in methods)
            {
                ParameterInfo[] ps = m.GetParameters();
                if (arg != null && ps.Length == 1 && ps[0].ParameterType.IsInstanceOfType(arg)) { args = new[] { arg }; return m; }
            }
            foreach (MethodInfo m in methods)
                if (m.GetParameters().Length == 0) { args = new object[0]; return m; }
            foreach (MethodInfo m in methods)
            {
                Type p = m.GetParameters()[0].ParameterType;
                if (arg == null) { args = new[] { p.IsValueType ? Activator.CreateInstance(p) : null }; return m; }
                try { args = new[] { Convert.ChangeType(arg, p) }; return m; }
                catch (Exception) { }
            }
            args = null;
            return null;
        }

        /// <summary>Calls a message method on the target; exceptions are logged as Unity logs them. Returns what it returned.</summary>
        internal static object CallMessage(object target, string name, object arg = null)
        {
            object[] args;
            MethodInfo m = Pick(FindMethods(target.GetType(), name), arg, out args);
            if (m == null) return null;
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            return null;
        }

        internal static bool HasMessage(object target, string name) { return FindMethods(target.GetType(), name).Length > 0; }

        /// <summary>SendMessage on one object: every script that has the method gets it. False when none has.</summary>
        internal static bool SendMessage(GameObject go, string name, object arg)
        {
            if (!go.activeInHierarchy) return false;
            bool received = false;
            foreach (Component c in go.m_components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.m_destroyed) continue;
                object[] args;
                MethodInfo m = Pick(FindMethods(c.GetType(), name), arg, out args);
                if (m == null) continue;
                received = true;
                try { m.Invoke(c, args); }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            }
            return received;
        }

        static void Safe(Action action)
        {
            try { action(); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
        }

        #endregion

        #region Coroutines

        enum Phase { Update, Fixed, EndOfFrame }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            CheckAlive(owner);
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!owner.m_gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(owner, routine, methodName);
            s_coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static IEnumerator CallCoroutineMethod(MonoBehaviour owner, string name, object arg)
        {
            object[] args;
            MethodInfo m = Pick(FindMethods(owner.GetType(), name), arg, out args);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + name + "' couldn't be started!");
                return null;
            }
            try { return (IEnumerator)m.Invoke(owner, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            return null;
        }

        /// <summary>Runs the coroutine until it yields something to wait for, or ends.</summary>
        static void Step(Coroutine co)
        {
            while (!co.m_done)
            {
                if (co.m_owner.m_destroyed) { Finish(co); return; }
                IEnumerator top = co.m_stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(co);
                    return;
                }
                if (co.m_done) return;
                if (!moved)
                {
                    co.m_stack.Pop();
                    if (co.m_stack.Count == 0) { Finish(co); return; }
                    continue;
                }
                object y = top.Current;
                co.m_yieldFrame = Time.frameCount;
                co.m_waitFor = y;
                if (y is IEnumerator) { co.m_waitFor = null; co.m_stack.Push((IEnumerator)y); continue; }
                if (y is Coroutine && ((Coroutine)y).m_done) continue;
                if (y is AsyncOperation && ((AsyncOperation)y).isDone) continue;
                if (y is WaitForSeconds) co.m_waitUntil = Time.time + ((WaitForSeconds)y).m_Seconds;
                return;
            }
        }

        static void Finish(Coroutine co)
        {
            co.m_done = true;
            s_coroutines.Remove(co);
            foreach (Coroutine waiting in s_coroutines.ToArray())
                if (!waiting.m_done && waiting.m_waitFor == co) Step(waiting);
        }

        static void ResumeCoroutines(Phase phase)
        {
            foreach (Coroutine co in s_coroutines.ToArray())
            {
                if (co.m_done) continue;
                if (co.m_owner.m_destroyed) { co.m_done = true; s_coroutines.Remove(co); continue; }
                object w = co.m_waitFor;
                bool ready;
                switch (phase)
                {
                    case Phase.Fixed: ready = w is WaitForFixedUpdate; break;
                    case Phase.EndOfFrame: ready = w is WaitForEndOfFrame; break;
                    default:
                        if (co.m_yieldFrame >= Time.frameCount) ready = false;
                        else if (w is WaitForSeconds) ready = Time.time >= co.m_waitUntil;
                        else if (w is AsyncOperation) ready = ((AsyncOperation)w).isDone;
                        else ready = !(w is WaitForFixedUpdate || w is WaitForEndOfFrame || w is Coroutine);
                        break;
                }
                if (ready) Step(co);
            }
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
        {
            foreach (Coroutine co in s_coroutines.ToArray())
                if (co.m_owner == (object)owner && which(co))
                {
                    co.m_done = true;
                    s_coroutines.Remove(co);
                }
        }

        #endregion

        #region Invoke

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            s_invokes.Add(new Invocation { owner = owner, method = method, time = Time.time + time, repeat = repeat });
        }

        internal static void CancelInvokes(MonoBehaviour owner, string method)
        {
            s_invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));
        }

        static void ProcessInvokes()
        {
            foreach (Invocation i in s_invokes.ToArray())
            {
                if (i.owner.m_destroyed) { s_invokes.Remove(i); continue; }
                if (Time.time < i.time || !s_invokes.Contains(i)) continue;
                if (i.repeat > 0) i.time += i.repeat;
                else s_invokes.Remove(i);
                if (!HasMessage(i.owner, i.method))
                    Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
                else CallMessage(i.owner, i.method);
            }
        }

        #endregion

        #region Scenes

        class SceneInfo
        {
            public string name;
            public int handle;
            public Action build;
        }

        static readonly Dictionary<string, SceneInfo> s_scenes = new Dictionary<string, SceneInfo>();
        static SceneInfo s_activeScene;
        static string s_pendingLoad;
        static AsyncOperation s_pendingOperation;
        static int s_nextHandle;

        internal static int ActiveSceneHandle { get { return s_activeScene != null ? s_activeScene.handle : 0; } }

        internal static void RegisterScene(string name, Action build)
        {
            s_scenes[name] = new SceneInfo { name = name, build = build };
        }

        internal static Scene ActiveScene { get { return MakeScene(s_activeScene); } }

        static Scene MakeScene(SceneInfo info)
        {
            return info == null ? new Scene() : new Scene(info.handle, info.name);
        }

        /// <summary>Loads at the end of the running frame, or at once between frames.</summary>
        internal static void RequestLoad(string name, AsyncOperation operation)
        {
            if (name == null || !s_scenes.ContainsKey(name))
                throw new ArgumentException("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
            s_pendingOperation = operation;
            // An AsyncOperation handed in is completed by DoLoad at the same point as a plain
            // load: at the end of the running frame, or before this call returns when no frame
            // runs. Its isDone never shows a load in progress, whereas in Unity an asynchronous
            // load takes frames of its own.
            if (InFrame) s_pendingLoad = name;
            else DoLoad(name);
        }

        static void DoLoad(string name)
        {
            AsyncOperation operation = s_pendingOperation;
            s_pendingOperation = null;
            Scene old = ActiveScene;
            foreach (GameObject go in s_objects.ToArray())
                if (!go.m_destroyed && go.Transform.m_parent == null && !go.m_isAsset && go.m_sceneHandle != DontDestroyOnLoadHandle)
                    DestroyNow(go);

            SceneInfo info = s_scenes[name];
            info.handle = ++s_nextHandle;
            s_activeScene = info;
            Deferred(info.build);
            SceneManager.RaiseLoaded(old, ActiveScene);
            if (operation != null) operation.Complete();
        }

        #endregion

        // The engine's other systems, each in its own file.
        static partial void StepPhysics();
        static partial void DispatchMouse();
        static partial void StepAnimators();
        static partial void CheckVisibility();
        static partial void RunGUI();
        static partial void ResetPhysics();
        static partial void ResetRendering();
        static partial void ResetUI();
        static partial void ResetSdks();
    }
}
