// Stand-in for the Unity engine (UnityEngine): the device screen and the Camera (orthographic projection between
// screen pixels, the viewport and the world).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

    public static class Screen
    {
        /// <summary>Size in pixels and density; the host sets them as the device would (settable only in this stand-in).</summary>
        public static int width { get; set; }
        public static int height { get; set; }
        public static float dpi { get; set; }
        public static ScreenOrientation orientation { get; set; }
        public static int sleepTimeout { get; set; }
        public static bool fullScreen { get; set; }

        internal static void Reset()
        {
            width = 720;
            height = 1280;
            dpi = 320;
            orientation = ScreenOrientation.Portrait;
        }

        static Screen() { Reset(); }

        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
    }

    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

    public sealed class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5f;
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public float depth;
        public int cullingMask = -1;
        public Color backgroundColor = Color.black;
        public CameraClearFlags clearFlags = CameraClearFlags.SolidColor;
        public Rect rect = new Rect(0, 0, 1, 1);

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

        public static Camera[] allCameras { get { return Engine.Live<Camera>().ToArray(); } }
        public static int allCamerasCount { get { return allCameras.Length; } }

        public float aspect { get { return (float)pixelWidth / pixelHeight; } set { } }
        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }
        public Rect pixelRect { get { return new Rect(0, 0, pixelWidth, pixelHeight); } }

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
