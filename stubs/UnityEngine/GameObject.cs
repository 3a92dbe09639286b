// Stand-in for the Unity engine (UnityEngine): GameObject with its components, activation, tags, layers and messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> m_components = new List<Component>();
        [NonSerialized] internal string m_tag = "Untagged";
        [NonSerialized] internal int m_layer;
        [NonSerialized] internal bool m_activeSelf = true;
        [NonSerialized] internal int m_sceneHandle;
        [NonSerialized] internal bool m_isAsset;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool register)
        {
            this.name = name;
            Transform t = new Transform();
            t.m_gameObject = this;
            m_components.Add(t);
            if (register)
            {
                m_sceneHandle = Engine.ActiveSceneHandle;
                Engine.Register(this, false);
            }
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { Engine.CheckAlive(this); return (Transform)m_components[0]; } }
        internal Transform Transform { get { return (Transform)m_components[0]; } }

        public string tag
        {
            get { return m_tag; }
            // Any string is stored here, so a tag never defined in the tag list is accepted, while
            // Unity throws a UnityException when such a tag is set.
            set { m_tag = value; }
        }
        public bool CompareTag(string tag) { return m_tag == tag; }

        public int layer
        {
            get { return m_layer; }
            // Any int is stored here, while Unity accepts only layers 0 to 31 and logs an error
            // for any other value.
            set { m_layer = value; }
        }

        #region Activation

        public bool activeSelf { get { return m_activeSelf; } }

        public bool activeInHierarchy { get { return !m_destroyed && !IsAsset && ActiveChain; } }

        /// <summary>Active itself and in every parent, whether in a scene or in a prefab.</summary>
        internal bool ActiveChain
        {
            get
            {
                Transform p = ((Transform)m_components[0]).m_parent;
                return m_activeSelf && (p == null || p.m_gameObject.ActiveChain);
            }
        }

        /// <summary>Part of a prefab (an asset), which takes no part in the frames.</summary>
        internal bool IsAsset { get { return Root.m_isAsset; } }

        internal GameObject Root
        {
            get
            {
                Transform t = (Transform)m_components[0];
                while (t.m_parent != null) t = t.m_parent;
                return t.m_gameObject;
            }
        }

        public void SetActive(bool value)
        {
            Engine.CheckAlive(this);
            if (m_activeSelf == value) return;
            bool was = activeInHierarchy;
            m_activeSelf = value;
            Engine.ActivationChanged(this, was);
        }

        #endregion

        #region Components

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        /// <summary>Adds the component (and the ones it requires); on an active object it wakes and enables at once.</summary>
        public Component AddComponent(Type type)
        {
            Engine.CheckAlive(this);
            if (typeof(Transform).IsAssignableFrom(type))
                return transform.GetType() == type ? transform : ReplaceTransform(type);
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(rc.m_Type0) == null) AddComponent(rc.m_Type0.IsAbstract ? DefaultFor(rc.m_Type0) : rc.m_Type0);
            Component c = AttachNew(type);
            Engine.ComponentAdded(c);
            return c;
        }

        static Type DefaultFor(Type abstractType)
        {
            foreach (Type t in abstractType.Assembly.GetTypes())
                if (!t.IsAbstract && abstractType.IsAssignableFrom(t)) return t;
            return abstractType;
        }

        internal Component AttachNew(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_gameObject = this;
            m_components.Add(c);
            return c;
        }

        internal Transform ReplaceTransform(Type type)
        {
            Transform old = (Transform)m_components[0];
            Transform t = (Transform)Activator.CreateInstance(type, true);
            t.m_gameObject = this;
            t.TakeOver(old);
            old.m_destroyed = true;
            m_components[0] = t;
            return t;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in m_components)
                if (!c.m_destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>() { return ToArray<T>(Collect(typeof(T), false, true, false)); }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            List<Component> all = Collect(typeof(T), true, includeInactive, true);
            return all.Count > 0 ? (T)(object)all[0] : default(T);
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return ToArray<T>(Collect(typeof(T), true, includeInactive, false)); }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.m_parent)
            {
                if (!t.gameObject.activeInHierarchy) continue;
                Component c = t.gameObject.GetComponent(typeof(T));
                if (c != null) return (T)(object)c;
            }
            return default(T);
        }

        /// <summary>This object's components of the type, then (with children) its children's depth first.</summary>
        internal List<Component> Collect(Type type, bool children, bool includeInactive, bool firstOnly)
        {
            List<Component> list = new List<Component>();
            CollectInto(list, type, children, includeInactive, firstOnly);
            return list;
        }

        void CollectInto(List<Component> list, Type type, bool children, bool includeInactive, bool firstOnly)
        {
            if (!includeInactive && (m_destroyed || !ActiveChain)) return;
            foreach (Component c in m_components)
            {
                if (c.m_destroyed || !type.IsInstanceOfType(c)) continue;
                list.Add(c);
                if (firstOnly) return;
            }
            if (!children) return;
            foreach (Transform child in transform.m_children)
            {
                child.gameObject.CollectInto(list, type, true, includeInactive, firstOnly);
                if (firstOnly && list.Count > 0) return;
            }
        }

        static T[] ToArray<T>(List<Component> list)
        {
            T[] result = new T[list.Count];
            for (int i = 0; i < list.Count; i++) result[i] = (T)(object)list[i];
            return result;
        }

        #endregion

        #region Messages

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

        /// <summary>Calls the method (of any visibility) on every script of this active object.</summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            Engine.CheckAlive(this);
            if (!Engine.SendMessage(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        #endregion

        #region Find

        /// <summary>An active object by name, or by a path of names separated by '/'.</summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (name.Contains("/"))
                {
                    string path = name.TrimStart('/');
                    string first = path.Split('/')[0];
                    if (go.transform.m_parent == null && go.name == first)
                    {
                        Transform t = path.Length == first.Length ? go.transform : go.transform.Find(path.Substring(first.Length + 1));
                        if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                    }
                }
                else if (go.name == name) return go;
            }
            return null;
        }

        #endregion
    }
}
