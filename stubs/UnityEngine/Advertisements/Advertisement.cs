// Stand-in for Unity Ads (UnityEngine.Advertisements, the engine's built-in ads service): a rewarded video is always
// ready; shown, it "plays" for StandInVideoSeconds of real time (driven by frames, isShowing meanwhile) and then hands
// Finished to the result callback. A test may make the next video end Skipped or Failed.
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
        static ShowResult s_nextResult = ShowResult.Finished;

        public static bool isSupported { get { return true; } }

        /// <summary>Whether a video is playing.</summary>
        public static bool isShowing { get { return s_playing != null; } }

        /// <summary>Whether a video can be shown (always: the default placement is loaded).</summary>
        public static bool IsReady() { return true; }

        /// <summary>Plays a video of the placement (null: the default one) and reports how it ended to the options' callback.</summary>
        public static void Show(string placementId = null, ShowOptions showOptions = null)
        {
            Action<ShowResult> callback = showOptions != null ? showOptions.resultCallback : null;
            ShowResult result = s_nextResult;
            s_nextResult = ShowResult.Finished;
            if (isShowing || result == ShowResult.Failed)
            {
                if (callback != null) callback(ShowResult.Failed);
                return;
            }
            GameObject go = new GameObject("UnityAdsVideo");
            Object.DontDestroyOnLoad(go);
            s_playing = go.AddComponent<VideoPlayback>();
            s_playing.m_result = result;
            s_playing.m_callback = callback;
        }

        /// <summary>Not a Unity member, for tests only: the next video shown ends with this result (Skipped or Failed).</summary>
        public static void SetNextResultForTest(ShowResult result) { s_nextResult = result; }

        /// <summary>No video playing and the next one finishes (the engine reset calls it).</summary>
        internal static void Reset()
        {
            s_playing = null;
            s_nextResult = ShowResult.Finished;
        }

        /// <summary>The playing video: ends after StandInVideoSeconds of real time.</summary>
        internal sealed class VideoPlayback : MonoBehaviour
        {
            [NonSerialized] internal ShowResult m_result;
            [NonSerialized] internal Action<ShowResult> m_callback;
            [NonSerialized] float m_elapsed;

            void Update()
            {
                m_elapsed += Time.unscaledDeltaTime;
                if (m_elapsed < StandInVideoSeconds) return;
                Destroy(gameObject);
                s_playing = null;
                if (m_callback != null) m_callback(m_result);
            }
        }
    }
}
