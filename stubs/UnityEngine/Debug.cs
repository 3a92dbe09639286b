// Stand-in for the Unity engine (UnityEngine): Debug (the log, written to standard output), Application and Gizmos.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum LogType { Error, Warning, Log, Exception }

    public static class Debug
    {
        static readonly List<KeyValuePair<LogType, string>> s_history = new List<KeyValuePair<LogType, string>>();

        /// <summary>Every message logged since the engine was reset (not a Unity member: tests read it).</summary>
        public static IList<KeyValuePair<LogType, string>> History { get { return s_history; } }

        /// <summary>Whether log lines go to standard output.</summary>
        public static bool WriteToConsole { get; set; } = true;

        public static bool isDebugBuild { get { return true; } }

        public static void Log(object message) { Write(LogType.Log, message); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogError(object message, Object context) { Write(LogType.Error, message); }
        public static void LogException(Exception exception) { Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message + "\n" + exception.StackTrace); }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0) { }

        static void Write(LogType type, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            s_history.Add(new KeyValuePair<LogType, string>(type, text));
            if (!WriteToConsole) return;
            string prefix = type == LogType.Log ? "" : type == LogType.Warning ? "Warning: " : type.ToString() + ": ";
            Console.WriteLine(prefix + text);
        }

        internal static void Clear() { s_history.Clear(); }
    }

    public static class Application
    {
        public static bool isPlaying { get { return true; } }

        /// <summary>Saves the preferences and asks the host to end.</summary>
        public static void Quit() { Engine.Quit(); }

        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
    }

    /// <summary>Editor drawing aids: values are stored, nothing is drawn.</summary>
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static Matrix4x4 matrix { get; set; }
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }

    /// <summary>A transform matrix; only what Gizmos.matrix takes (its values are not kept: nothing reads them).</summary>
    public struct Matrix4x4
    {
    }
}
