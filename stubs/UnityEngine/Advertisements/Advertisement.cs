// Stand-in for Unity Ads (UnityEngine.Advertisements, the engine's built-in ads service): a rewarded video is always
// ready; shown, it "plays" for StandInVideoSeconds of real time (driven by frames, isShowing meanwhile) and then hands
// Finished to the result callback; closed early (its object UnityAdsVideo takes the message Skip) it hands Skipped. A
// video asked for while one plays fails.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        /// <summary>Gets how the video ended.</summary>
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        /// <summary>Not a Unity member: how long a video plays, in seconds of real time.</summary>
        public const float StandInVideoSeconds = 1f;

        static VideoPlayback s_playing;

        public static bool isSupported { get { return true; } }

        /// <summary>Whether a video is playing.</summary>
        public static bool isShowing { get { return s_playing != null; } }

        /// <summary>Whether a video can be shown (always: the default placement is loaded).</summary>
        public static bool IsReady() { return true; }

        /// <summary>Plays a video of the placement (null: the default one) and reports how it ended to the options' callback.</summary>
        public static void Show(string placementId = null, ShowOptions showOptions = null)
        {
            Action<ShowResult> callback = showOptions != null ? showOptions.resultCallback : null;
            if (isShowing)
            {
                if (callback != null) callback(ShowResult.Failed);
                return;
            }
            GameObject go = new GameObject("UnityAdsVideo");
            Object.DontDestroyOnLoad(go);
            s_playing = go.AddComponent<VideoPlayback>();
            s_playing.m_callback = callback;
        }

        /// <summary>No video playing (the engine reset calls it).</summary>
        internal static void Reset()
        {
            s_playing = null;
        }

        /// <summary>The playing video: it finishes after StandInVideoSeconds of real time, unless the player closes it first.</summary>
        internal sealed class VideoPlayback : MonoBehaviour
        {
            [NonSerialized] internal Action<ShowResult> m_callback;
            [NonSerialized] float m_elapsed;

            void Update()
            {
                m_elapsed += Time.unscaledDeltaTime;
                if (m_elapsed >= StandInVideoSeconds) End(ShowResult.Finished);
            }

            /// <summary>Not a Unity member: the player closes the video before its end (the host's "send UnityAdsVideo Skip").</summary>
            void Skip() { End(ShowResult.Skipped); }

            void End(ShowResult result)
            {
                enabled = false;
                Destroy(gameObject);
                s_playing = null;
                if (m_callback != null) m_callback(result);
            }
        }
    }
}
