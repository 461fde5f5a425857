// Plain stand-in for the Unity engine: Time. Each frame is 1/60 s, scaled by timeScale.
namespace UnityEngine
{
    public static class Time
    {
        internal const float FrameLength = 1f / 60f;
        internal static double exactTime;
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static float deltaTime { get { return FrameLength * timeScale; } }
        /// <summary>
        /// The same as deltaTime here, with none of Unity's smoothing.
        /// </summary>
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float time { get { return (float)exactTime; } }
        public static int frameCount { get; private set; }

        internal static void Advance()
        {
            frameCount++;
            exactTime += deltaTime;
        }

        internal static void Reset()
        {
            exactTime = 0;
            frameCount = 0;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
        }
    }
}
