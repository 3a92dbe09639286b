// Stand-in for the Unity engine (UnityEngine): rendering. Nothing is drawn: renderers, meshes, text meshes and
// particle systems store their values; Renderer.isVisible and OnBecameVisible/OnBecameInvisible follow the main
// camera's view; sorting layers come from a name table the host sets; OnGUI runs each frame and its layout is kept.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>The sorting layers: a fixed table of names whose index is the layer's id (Default is 0).</summary>
    public static class SortingLayer
    {
        static readonly List<string> s_names = new List<string> { "Default" };

        /// <summary>Sets the layer names in order, as the project settings would (not Unity API). "Default" stays first.</summary>
        public static void SetLayers(params string[] names)
        {
            s_names.Clear();
            s_names.Add("Default");
            foreach (string n in names)
                if (!s_names.Contains(n)) s_names.Add(n);
        }

        /// <summary>The id of the named layer, 0 (Default) when there is none.</summary>
        public static int NameToID(string name) { return Math.Max(0, s_names.IndexOf(name)); }

        public static string IDToName(int id) { return id >= 0 && id < s_names.Count ? s_names[id] : ""; }

        internal static void Reset() { SetLayers(); }
    }

    public class Renderer : Component
    {
        internal bool m_enabled = true;
        Material m_sharedMaterial;
        int m_sortingLayerID;
        int m_sortingOrder;
        [NonSerialized] bool m_ownMaterial;
        [NonSerialized] internal bool m_visible;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                Engine.EnabledChanged(this);
            }
        }

        internal override bool IsEnabled { get { return m_enabled; } }

        /// <summary>This renderer's own copy of the shared material, made on first use.</summary>
        public Material material
        {
            get
            {
                if (!m_ownMaterial)
                {
                    m_sharedMaterial = m_sharedMaterial != null ? new Material(m_sharedMaterial) : new Material();
                    m_ownMaterial = true;
                }
                return m_sharedMaterial;
            }
        }

        public int sortingLayerID { get { return m_sortingLayerID; } set { m_sortingLayerID = value; } }
        public string sortingLayerName { get { return SortingLayer.IDToName(m_sortingLayerID); } set { m_sortingLayerID = SortingLayer.NameToID(value); } }
        public int sortingOrder { get { return m_sortingOrder; } set { m_sortingOrder = value; } }

        /// <summary>Whether the bounds met the main camera's view in the last frame.</summary>
        public bool isVisible { get { return m_visible; } }

        /// <summary>World bounds: a small box at the position (SpriteRenderer: the sprite's).</summary>
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.one * 0.1f); } }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;

        /// <summary>The sprite's bounds placed, rotated and scaled by the transform (zero size at the position without a sprite).</summary>
        public override Bounds bounds
        {
            get
            {
                Transform t = transform;
                if (sprite == null) return new Bounds(t.position, Vector3.zero);
                Bounds local = sprite.bounds;
                Vector3 lo = local.min, hi = local.max;
                Bounds world = new Bounds(t.TransformPoint(lo), Vector3.zero);
                world.Encapsulate(t.TransformPoint(new Vector3(hi.x, lo.y, lo.z)));
                world.Encapsulate(t.TransformPoint(new Vector3(lo.x, hi.y, lo.z)));
                world.Encapsulate(t.TransformPoint(hi));
                return world;
            }
        }
    }

    public sealed class MeshRenderer : Renderer { }

    /// <summary>3D text; the host's screen listing reads its text.</summary>
    public sealed class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
    }

    public sealed class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Color[] colors { get; set; } = new Color[0];
        public int[] triangles { get; set; } = new int[0];

        public void RecalculateNormals() { }
        public void RecalculateBounds() { }
    }

    public sealed class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
    }

    /// <summary>Only stores its mesh; 3D physics is not part of the stand-in.</summary>
    public sealed class MeshCollider : Component
    {
        public Mesh sharedMesh { get; set; }
    }

    /// <summary>Plays for its duration of game time, then counts as stopped. No particles exist.</summary>
    public sealed class ParticleSystem : Component
    {
        [NonSerialized] bool m_playing;
        [NonSerialized] float m_end;

        /// <summary>Seconds one play lasts (settable here so the host can set it, as the asset would).</summary>
        public float duration { get; set; } = 5f;

        public bool isPlaying { get { return m_playing && Time.time < m_end; } }
        public bool isStopped { get { return !isPlaying; } }

        public void Play()
        {
            m_playing = true;
            m_end = Time.time + duration;
        }

        internal override void EngineDisable() { m_playing = false; }
    }

    /// <summary>
    /// Immediate-mode GUI layout: what each object's OnGUI lays out in a frame is kept until the next frame's pass;
    /// nothing is drawn and no button is ever pressed.
    /// </summary>
    public static class GUILayout
    {
        static readonly Dictionary<GameObject, string> s_laidOut = new Dictionary<GameObject, string>();
        internal static GameObject s_owner;

        /// <summary>Not Unity API: the labels and buttons OnGUI laid out on the object in the last frame, as the host's screen shows them.</summary>
        public static string LaidOut(GameObject go)
        {
            string items;
            return s_laidOut.TryGetValue(go, out items) ? items : "";
        }

        internal static void Clear() { s_laidOut.Clear(); }

        static void Add(string item) { if (s_owner != null) s_laidOut[s_owner] = LaidOut(s_owner) + item; }

        public static void Label(string text) { Add(" \"" + text + "\""); }
        public static bool Button(string text)
        {
            Add(" \"" + text + "\" (button)");
            return false;
        }
        public static void BeginHorizontal() { }
        public static void EndHorizontal() { }
    }

    public static partial class Engine
    {
        static readonly List<Renderer> s_visibleRenderers = new List<Renderer>();

        /// <summary>Sets Renderer.isVisible from the main camera's view and sends OnBecameVisible/OnBecameInvisible on changes.</summary>
        static partial void CheckVisibility()
        {
            Camera cam = Camera.main;
            if (cam == null) return;
            Rect view = cam.WorldRect;
            List<Renderer> now = new List<Renderer>();
            foreach (Renderer r in Live<Renderer>())
            {
                Bounds b = r.bounds;
                if (b.min.x <= view.xMax && b.max.x >= view.xMin && b.min.y <= view.yMax && b.max.y >= view.yMin) now.Add(r);
            }
            foreach (Renderer r in s_visibleRenderers.ToArray())
            {
                if (now.Contains(r)) continue;
                s_visibleRenderers.Remove(r);
                r.m_visible = false;
                if (!r.m_destroyed) SendMessage(r.m_gameObject, "OnBecameInvisible", null);
            }
            foreach (Renderer r in now)
            {
                if (r.m_visible || r.m_destroyed) continue;
                r.m_visible = true;
                s_visibleRenderers.Add(r);
                SendMessage(r.m_gameObject, "OnBecameVisible", null);
            }
        }

        /// <summary>Calls OnGUI on each live script that has it, once a frame after LateUpdate.</summary>
        static partial void RunGUI()
        {
            GUILayout.Clear();
            foreach (MonoBehaviour mb in s_behaviours.ToArray())
            {
                if (mb.m_onGUI == null || !mb.m_live) continue;
                GUILayout.s_owner = mb.m_gameObject;
                Safe(mb.m_onGUI);
            }
            GUILayout.s_owner = null;
        }

        static partial void ResetRendering()
        {
            GUILayout.Clear();
            s_visibleRenderers.Clear();
            SortingLayer.Reset();
            AudioListener.pause = false;
        }
    }
}
