// Stand-in for the Unity engine (UnityEngine.SceneManagement): scenes are the builders the host registers by name.
using System;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        readonly int m_handle;
        readonly string m_name;

        internal Scene(int handle, string name) { m_handle = handle; m_name = name; }

        public string name { get { return m_name; } }

        public static bool operator ==(Scene a, Scene b) { return a.m_handle == b.m_handle; }
        public static bool operator !=(Scene a, Scene b) { return a.m_handle != b.m_handle; }
        public override bool Equals(object o) { return o is Scene && (Scene)o == this; }
        public override int GetHashCode() { return m_handle; }
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene, Scene> activeSceneChanged;

        /// <summary>Registers what a scene file holds (not a Unity member: the host calls it, in build order).</summary>
        public static void Register(string name, Action build) { Engine.RegisterScene(name, build); }

        public static Scene GetActiveScene() { return Engine.ActiveScene; }

        /// <summary>Replaces the scene at the end of the frame: every object not kept by DontDestroyOnLoad goes.</summary>
        public static void LoadScene(string sceneName) { Engine.RequestLoad(sceneName, null); }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation();
            Engine.RequestLoad(sceneName, op);
            return op;
        }

        internal static void RaiseLoaded(Scene old, Scene loaded)
        {
            if (activeSceneChanged != null) activeSceneChanged(old, loaded);
            if (sceneLoaded != null) sceneLoaded(loaded, LoadSceneMode.Single);
        }

        internal static void ClearEvents() { sceneLoaded = null; activeSceneChanged = null; }
    }
}
