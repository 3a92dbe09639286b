// Stand-in for the Unity engine (UnityEngine): Resources, answering from what the host registered for each path
// (prefabs and text assets, as the Resources folder would hold them), and LayerMask over a fixed table of layer names.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_assets = new Dictionary<string, Object>();

        /// <summary>Puts an asset at a path (not a Unity member: the host fills the folder). A GameObject becomes a prefab.</summary>
        public static void Add(string path, Object asset)
        {
            if (asset is GameObject) Engine.MakeAsset((GameObject)asset);
            if (string.IsNullOrEmpty(asset.name)) asset.name = System.IO.Path.GetFileName(path);
            s_assets[path] = asset;
        }

        internal static void Clear() { s_assets.Clear(); }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset;
            if (path == null || !s_assets.TryGetValue(path, out asset)) return null;
            if (systemTypeInstance.IsInstanceOfType(asset)) return asset;
            GameObject go = asset as GameObject;
            if (go != null && typeof(Component).IsAssignableFrom(systemTypeInstance)) return go.GetComponent(systemTypeInstance);
            return null;
        }

        /// <summary>Every object of the type: in scenes (inactive ones too), in prefabs and in this folder.</summary>
        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            List<T> list = new List<T>();
            foreach (Object o in FindObjectsOfTypeAll(typeof(T))) list.Add((T)o);
            return list.ToArray();
        }

        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            List<Object> list = new List<Object>();
            foreach (GameObject go in Engine.AllObjects())
            {
                if (type.IsInstanceOfType(go)) list.Add(go);
                foreach (Component c in go.m_components)
                    if (!c.m_destroyed && type.IsInstanceOfType(c)) list.Add(c);
            }
            foreach (Object asset in s_assets.Values)
                if (!(asset is GameObject) && type.IsInstanceOfType(asset)) list.Add(asset);
            return list.ToArray();
        }
    }

    public struct LayerMask
    {
        static readonly string[] s_defaults = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };
        static readonly string[] s_names = new string[32];

        public int value;

        /// <summary>Names a layer (not a Unity member: the host sets the project's layer table).</summary>
        public static void SetLayerName(int layer, string name) { s_names[layer] = name; }

        internal static void Reset()
        {
            Array.Clear(s_names, 0, s_names.Length);
            Array.Copy(s_defaults, s_names, s_defaults.Length);
        }

        static LayerMask() { Reset(); }

        public static int NameToLayer(string layerName) { return Array.IndexOf(s_names, layerName); }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string n in layerNames)
            {
                int layer = NameToLayer(n);
                if (layer >= 0) mask |= 1 << layer;
            }
            return mask;
        }

        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int intVal) { return new LayerMask { value = intVal }; }
    }
}
