// Stand-in for the game engine (UnityEngine): Time. Game time: each frame advances by
// 1/Application.targetFrameRate (30 when unset), scaled by timeScale; the loop never sleeps.
namespace UnityEngine
{
    public static class Time
    {
        internal static double s_Time, s_Unscaled, s_FixedTime, s_LevelLoad;
        static float s_Delta, s_UnscaledDelta;
        internal static bool s_InFixed;

        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; private set; }
        public static float deltaTime { get { return s_InFixed ? fixedDeltaTime : s_Delta; } }
        public static float unscaledDeltaTime { get { return s_UnscaledDelta; } }
        public static float smoothDeltaTime { get { return s_Delta; } }
        public static float time { get { return (float)(s_InFixed ? s_FixedTime : s_Time); } }
        public static float fixedTime { get { return (float)s_FixedTime; } }
        public static float unscaledTime { get { return (float)s_Unscaled; } }
        public static float realtimeSinceStartup { get { return (float)s_Unscaled; } }
        public static float timeSinceLevelLoad { get { return (float)(s_Time - s_LevelLoad); } }

        internal static void BeginFrame()
        {
            int fps = Application.targetFrameRate > 0 ? Application.targetFrameRate : 30;
            frameCount++;
            s_UnscaledDelta = 1f / fps;
            s_Delta = s_UnscaledDelta * timeScale;
            s_Unscaled += s_UnscaledDelta;
            s_Time += s_Delta;
        }

        // Starts the next fixed step if game time has reached it.
        internal static bool NextFixedStep()
        {
            if (fixedDeltaTime <= 0f || s_FixedTime + fixedDeltaTime > s_Time + 1e-6) return false;
            s_FixedTime += fixedDeltaTime;
            return true;
        }

        internal static void Reset()
        {
            s_Time = s_Unscaled = s_FixedTime = s_LevelLoad = 0;
            s_Delta = s_UnscaledDelta = 0f;
            frameCount = 0;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
        }
    }
}
