// Stand-in for the Unity engine (UnityEngine): Object with Unity's null rule, Instantiate as a deep copy,
// Destroy, DontDestroyOnLoad and the object searches; ScriptableObject and TextAsset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        static int s_nextId;

        [NonSerialized] internal bool m_destroyed;
        [NonSerialized] internal readonly int m_instanceId = ++s_nextId;
        [NonSerialized] string m_name;

        public virtual string name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_destroyed; }

        /// <summary>A destroyed object equals null, as in Unity.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        public override bool Equals(object other)
        {
            if (other == null) return IsNull(this);
            return other is Object && this == (Object)other;
        }
        public override int GetHashCode() { return m_instanceId; }
        public override string ToString() { return IsNull(this) ? "null" : name + " (" + GetType().FullName + ")"; }

        #region Destroy

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        /// <summary>Destroys the object at the end of the frame, or after t seconds of game time.</summary>
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            Engine.ScheduleDestroy(obj, t);
        }

        /// <summary>Keeps the root GameObject of obj when scenes load.</summary>
        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj is Component ? ((Component)obj).gameObject : null);
            if (go == null) return;
            if (go.transform.parent != null)
            {
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
                return;
            }
            go.m_sceneHandle = Engine.DontDestroyOnLoadHandle;
        }

        #endregion

        #region Find

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type)
        {
            foreach (Object o in Engine.FindActive(type)) return o;
            return null;
        }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> list = new List<T>();
            foreach (Object o in Engine.FindActive(typeof(T))) list.Add((T)o);
            return list.ToArray();
        }
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> list = new List<Object>(Engine.FindActive(type));
            return list.ToArray();
        }

        #endregion

        #region Instantiate

        public static Object Instantiate(Object original) { return Clone(original, null, false, null, null); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, false, null, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Clone(original, parent, false, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Clone(original, null, true, position, rotation); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Clone(original, parent, true, position, rotation); }

        static Object Clone(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject sourceGo = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
            if (sourceGo == null)
            {
                Object copy = (Object)CopyPlain(original, new Dictionary<object, object>(), 0);
                copy.name = original.name + "(Clone)";
                return copy;
            }

            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root = CreateCopies(sourceGo, map);
            root.name = sourceGo.name + "(Clone)";
            foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
                if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map, 0);

            Transform t = root.transform;
            Vector3 pos = position ?? sourceGo.transform.position;
            Quaternion rot = rotation ?? sourceGo.transform.rotation;
            if (parent != null)
            {
                t.SetParentSilently(parent);
                if (worldSpace || position.HasValue) { t.position = pos; t.rotation = rot; }
            }
            else
            {
                t.position = pos; t.rotation = rot;
            }
            root.m_sceneHandle = Engine.ActiveSceneHandle;
            Engine.Register(root, true);
            return map[original] as Object;
        }

        static GameObject CreateCopies(GameObject source, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(source.name, false);
            copy.m_tag = source.m_tag;
            copy.m_layer = source.m_layer;
            copy.m_activeSelf = source.m_activeSelf;
            map[source] = copy;
            foreach (Component c in source.m_components)
            {
                if (c.m_destroyed) continue;
                Component cc = c is Transform ? copy.transform : copy.AttachNew(c.GetType());
                if (c is Transform && c.GetType() != copy.transform.GetType()) cc = copy.ReplaceTransform(c.GetType());
                map[c] = cc;
            }
            foreach (Transform child in source.transform.m_children)
            {
                GameObject cc = CreateCopies(child.gameObject, map);
                cc.transform.SetParentSilently(copy.transform);
            }
            return copy;
        }

        /// <summary>
        /// Copies what Unity serializes: for the game's scripts the public and [SerializeField] fields, for the engine's
        /// own components every field not marked [NonSerialized]. References into the copied hierarchy point at the copies.
        /// </summary>
        static void CopyFields(object from, object to, Dictionary<object, object> map, int depth)
        {
            for (Type t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                bool engineType = IsEngineType(t);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly) continue;
                    if (!engineType && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (t == typeof(Transform) && (f.Name == "m_parent" || f.Name == "m_children")) continue;
                    object value = f.GetValue(from);
                    if (!engineType && !IsSerializable(f.FieldType)) continue;
                    f.SetValue(to, CopyValue(value, map, depth + 1));
                }
            }
        }

        static bool IsEngineType(Type t)
        {
            return t.Namespace != null && t.Namespace.StartsWith("UnityEngine", StringComparison.Ordinal);
        }

        static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (typeof(Delegate).IsAssignableFrom(t)) return false;
            if (t.IsArray) return IsSerializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
            if (IsEngineType(t) && (t.IsValueType || t.IsSerializable)) return true;
            return t.IsSerializable && !t.IsGenericType && t.Namespace != "System" && !typeof(IEnumerable).IsAssignableFrom(t);
        }

        static object CopyValue(object value, Dictionary<object, object> map, int depth)
        {
            if (value == null) return null;
            Type t = value.GetType();
            if (value is Object)
            {
                object mapped;
                return map.TryGetValue(value, out mapped) ? mapped : value;
            }
            if (t.IsPrimitive || t.IsEnum || value is string || value is Delegate || depth > 10) return value;
            if (t.IsArray)
            {
                Array a = (Array)value;
                Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value) copy.Add(CopyValue(item, map, depth + 1));
                return copy;
            }
            if (t.IsSerializable && !(value is IEnumerable) && t.Namespace != "System")
                return CopyPlain(value, map, depth);
            return value;
        }

        static object CopyPlain(object value, Dictionary<object, object> map, int depth)
        {
            Type t = value.GetType();
            object copy;
            try { copy = Activator.CreateInstance(t, true); }
            catch (MissingMethodException) { copy = RuntimeHelpers.GetUninitializedObject(t); }
            if (copy is Object && value is Object) ((Object)copy).m_name = ((Object)value).m_name;
            CopyFields(value, copy, map, depth);
            return copy;
        }

        #endregion
    }

    /// <summary>A data asset; the host creates levels and worlds with CreateInstance.</summary>
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = "";
            Engine.CallMessage(so, "Awake");
            Engine.CallMessage(so, "OnEnable");
            return so;
        }
    }

    public class TextAsset : Object
    {
        readonly string m_text;

        public TextAsset(string text) { m_text = text; }

        public string text { get { return m_text; } }
        public override string ToString() { return m_text; }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }
}
