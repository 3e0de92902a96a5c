// Stand-in for UnityEngine.Time (Unity engine): the simulated clock, one frame every 1/60 s.
namespace UnityEngine
{
    public static class Time
    {
        public const float FrameSeconds = 1f / 60f;
        public static float timeScale { get; set; } = 1f;
        public static float deltaTime => FrameSeconds * timeScale;
        public static float unscaledDeltaTime => FrameSeconds;
        public static float time => (float)Engine.s_Time;
        public static float unscaledTime => (float)Engine.s_Unscaled;
        public static float realtimeSinceStartup => (float)Engine.s_Unscaled;
        public static int frameCount => Engine.s_Frame;
    }
}
