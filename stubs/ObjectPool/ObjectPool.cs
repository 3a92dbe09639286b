// Stand-in for the ObjectPool extension methods (the common Unity "ObjectPool.cs" script: CreatePool, Spawn, Recycle).
// A prefab given a pool hands out its recycled copies again: Spawn places and activates one (so OnEnable restarts it),
// Recycle deactivates it and keeps it for the next Spawn. Without a pool Spawn instantiates and Recycle destroys.
using System.Collections.Generic;
using UnityEngine;

public static class ObjectPool
{
    /// <summary>Free copies of each pooled prefab.</summary>
    static readonly Dictionary<GameObject, List<GameObject>> s_pools = new Dictionary<GameObject, List<GameObject>>(ReferenceEqualityComparer.Instance);

    /// <summary>Every copy a pool made (handed out or free), with its prefab.</summary>
    static readonly Dictionary<GameObject, GameObject> s_owners = new Dictionary<GameObject, GameObject>(ReferenceEqualityComparer.Instance);

    /// <summary>Gives the prefab a pool; copies are made when Spawn finds no free one.</summary>
    public static void CreatePool(this GameObject prefab, int initialPoolSize)
    {
        if (!s_pools.ContainsKey(prefab)) s_pools.Add(prefab, new List<GameObject>());
    }

    /// <summary>An active copy of the prefab under parent at the local position and rotation; null for no prefab.</summary>
    public static GameObject Spawn(this GameObject prefab, Transform parent, Vector3 position, Quaternion rotation)
    {
        if (prefab == null) return null;
        List<GameObject> free;
        bool pooled = s_pools.TryGetValue(prefab, out free);
        if (pooled) free.RemoveAll(o => o == null);
        GameObject obj;
        if (pooled && free.Count > 0)
        {
            obj = free[0];
            free.RemoveAt(0);
            obj.transform.SetParent(parent, false);
            obj.transform.localPosition = position;
            obj.transform.localRotation = rotation;
        }
        else
        {
            obj = parent == null
                ? Object.Instantiate(prefab, position, rotation)
                : Object.Instantiate(prefab, parent.TransformPoint(position), parent.rotation * rotation, parent);
            if (pooled)
            {
                foreach (GameObject dead in new List<GameObject>(s_owners.Keys))
                    if (dead == null) s_owners.Remove(dead);
                s_owners[obj] = prefab;
            }
        }
        obj.SetActive(true);
        return obj;
    }

    /// <summary>An active copy of the prefab's object at the world position and rotation, as its component.</summary>
    public static T Spawn<T>(this T prefab, Vector3 position, Quaternion rotation) where T : Component
    {
        if (prefab == null) return null;
        return Spawn(prefab.gameObject, null, position, rotation).GetComponent<T>();
    }

    /// <summary>An active copy of the prefab's object where the prefab stands, as its component.</summary>
    public static T Spawn<T>(this T prefab) where T : Component
    {
        if (prefab == null) return null;
        return Spawn(prefab, prefab.transform.position, prefab.transform.rotation);
    }

    /// <summary>Deactivates a pool's copy and keeps it for reuse; any other object is destroyed.</summary>
    public static void Recycle(this GameObject obj)
    {
        GameObject prefab;
        if (!s_owners.TryGetValue(obj, out prefab))
        {
            Object.Destroy(obj);
            return;
        }
        List<GameObject> free = s_pools[prefab];
        if (free.Contains(obj)) return;
        obj.SetActive(false);
        obj.transform.SetParent(null, false);
        free.Add(obj);
    }

    /// <summary>Recycles the component's object.</summary>
    public static void Recycle<T>(this T obj) where T : Component
    {
        Recycle(obj.gameObject);
    }

    /// <summary>Forgets every pool (the engine reset calls it).</summary>
    internal static void Reset()
    {
        s_pools.Clear();
        s_owners.Clear();
    }
}
