// Stand-in for the Unity engine: Time (simulated clock advanced by EngineLoop) and Random (repeatable with InitState).
using System;

namespace UnityEngine
{
    public static class Time
    {
        static double s_Time, s_Unscaled;
        static float s_Delta, s_UnscaledDelta;
        static int s_Frame;
        public static float time => (float)s_Time;
        public static float deltaTime => s_Delta;
        public static float unscaledTime => (float)s_Unscaled;
        public static float unscaledDeltaTime => s_UnscaledDelta;
        /// <summary>
        /// This follows the simulated unscaled clock, so it stands still between Advance calls. In
        /// Unity it tracks real elapsed time.
        /// </summary>
        public static float realtimeSinceStartup => (float)s_Unscaled;
        public static int frameCount => s_Frame;
        public static float timeScale { get; set; } = 1f;

        internal static void Advance(float dt)
        {
            s_Frame++;
            s_UnscaledDelta = dt; s_Unscaled += dt;
            s_Delta = dt * timeScale; s_Time += (double)dt * timeScale;
        }
        internal static void Reset() { s_Time = s_Unscaled = 0; s_Delta = s_UnscaledDelta = 0f; s_Frame = 0; timeScale = 1f; }
    }

    public static class Random
    {
        static System.Random s_Rng = new System.Random();
        public static void InitState(int seed) { s_Rng = new System.Random(seed); }
        /// <summary>Float range, both ends inclusive.</summary>
        public static float Range(float min, float max) => min + (max - min) * value;
        /// <summary>Int range, max exclusive (min when max &lt;= min).</summary>
        public static int Range(int min, int max) => max <= min ? min : s_Rng.Next(min, max);
        public static float value => (float)(s_Rng.Next(0, (1 << 24) + 1) / (double)(1 << 24));
    }
}
