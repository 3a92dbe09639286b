// Stand-in for the Unity engine (UnityEngine): Time, advanced by the engine's frames.
namespace UnityEngine
{
    public static class Time
    {
        static float s_timeScale = 1f;
        static float s_deltaTime;

        /// <summary>Game time: the frames' real time multiplied by timeScale (the fixed time inside FixedUpdate).</summary>
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }
        public static float fixedDeltaTime { get; set; }
        public static float maximumDeltaTime { get; set; }

        public static float deltaTime { get { return Engine.InFixedStep ? fixedDeltaTime : s_deltaTime; } }

        /// <summary>0 stops game time, FixedUpdate and WaitForSeconds; unscaled time goes on.</summary>
        public static float timeScale
        {
            get { return s_timeScale; }
            set
            {
                if (value < 0) { Debug.LogError("Time.timeScale is out of range. Needs to be between 0 and 100."); return; }
                s_timeScale = value;
            }
        }

        internal static void Reset()
        {
            s_timeScale = 1f;
            s_deltaTime = 0;
            time = unscaledTime = unscaledDeltaTime = realtimeSinceStartup = 0;
            frameCount = 0;
            fixedDeltaTime = 0.02f;
            maximumDeltaTime = 1f / 3f;
        }

        static Time() { Reset(); }

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            unscaledTime += dt;
            realtimeSinceStartup += dt;
            s_deltaTime = System.Math.Min(dt, maximumDeltaTime) * s_timeScale;
            time += s_deltaTime;
        }
    }
}
