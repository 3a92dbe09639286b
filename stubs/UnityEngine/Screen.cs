// Stand-in for the Unity engine (UnityEngine): the device screen and the Camera (orthographic projection between
// screen pixels, the viewport and the world).
namespace UnityEngine
{
    public static class Screen
    {
        /// <summary>Size in pixels and density; the host sets them as the device would (settable only in this stand-in).</summary>
        public static int width { get; set; }
        public static int height { get; set; }
        public static float dpi { get; set; }

        internal static void Reset()
        {
            width = 720;
            height = 1280;
            dpi = 320;
        }

        static Screen() { Reset(); }

        public static void SetResolution(int w, int h, bool full) { width = w; height = h; }
    }

    public sealed class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera c in Engine.Live<Camera>())
                    if (c.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        public float aspect { get { return (float)pixelWidth / pixelHeight; } }
        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }

        /// <summary>Half the visible width and height in world units.</summary>
        internal Vector2 HalfExtents { get { return new Vector2(orthographicSize * aspect, orthographicSize); } }

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector2 h = HalfExtents;
            Vector3 local = new Vector3((v.x * 2 - 1) * h.x, (v.y * 2 - 1) * h.y, v.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector2 h = HalfExtents;
            Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            return new Vector3((local.x / h.x + 1) / 2, (local.y / h.y + 1) / 2, local.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 s) { return new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z); }
        public Vector3 ViewportToScreenPoint(Vector3 v) { return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z); }
        public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(ScreenToViewportPoint(s)); }
        public Vector3 WorldToScreenPoint(Vector3 p) { return ViewportToScreenPoint(WorldToViewportPoint(p)); }

        /// <summary>The visible rectangle of the world.</summary>
        internal Rect WorldRect
        {
            get
            {
                Vector2 h = HalfExtents, c = transform.position;
                return new Rect(c.x - h.x, c.y - h.y, h.x * 2, h.y * 2);
            }
        }
    }
}
