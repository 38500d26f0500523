// Stand-in for Unity's Time: game clock driven by Engine.Step.
namespace UnityEngine
{
    public static class Time
    {
        internal static double timeValue;
        internal static double unscaledTimeValue;
        private static float timeScaleValue = 1f;

        public static float time => (float)timeValue;
        public static float unscaledTime => (float)unscaledTimeValue;
        public static float deltaTime => Engine.FrameTime * timeScaleValue;
        public static int frameCount { get; internal set; }

        public static float timeScale
        {
            get { return timeScaleValue; }
            set { timeScaleValue = value < 0f ? 0f : value; }
        }

        /// <summary>
        /// Unity has no such reset; clocks and frame count go to 0, scale to 1.
        /// </summary>
        internal static void ResetClock()
        {
            timeValue = 0;
            unscaledTimeValue = 0;
            timeScaleValue = 1f;
            frameCount = 0;
        }
    }
}
