// Stand-in for the Unity engine: Time, the game clock that the host's frames advance (plain, runs without Unity).
namespace UnityEngine
{
    public static class Time
    {
        internal static double now;
        internal static double fixedNow;
        internal static bool inFixedStep;
        internal static int frameCount;
        private static float frameDelta;

        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;

        // The frame's real time scaled by timeScale; inside FixedUpdate, fixedDeltaTime.
        public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameDelta; } }

        public static float smoothDeltaTime { get; private set; }

        internal static void NextFrame(float realTime)
        {
            frameCount++;
            frameDelta = realTime * timeScale;
            now += frameDelta;
            smoothDeltaTime = frameCount == 1 ? frameDelta : smoothDeltaTime + (frameDelta - smoothDeltaTime) * 0.2f;
        }

        internal static void Reset()
        {
            now = fixedNow = 0.0;
            inFixedStep = false;
            frameCount = 0;
            frameDelta = smoothDeltaTime = 0f;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
        }
    }
}
