// Stand-in for Unity's Application, Screen, SleepTimeout, QualitySettings and ScreenCapture.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        IPhonePlayer = 8,
        LinuxPlayer = 13,
    }

    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                // Unity derives this path from the platform and the product's settings. Here it
                // comes from an environment variable or a folder under the user's home, created on
                // each read.
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir))
                {
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game-data");
                }
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        public static string dataPath
        {
            get { return AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar); }
        }

        public static bool isFocused
        {
            // Fixed true, unlike Unity, which follows the window's focus.
            get { return true; }
        }

        public static bool isMobilePlatform
        {
            get { return false; }
        }

        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.LinuxPlayer; }
        }

        // OnApplicationQuit, then the start program ends the run, as on its quit command.
        public static void Quit()
        {
            Engine.Quit();
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

        public static void SetResolution(int w, int h, bool full)
        {
            width = w;
            height = h;
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class QualitySettings
    {
        // No drawing: the quality level changes nothing.
        public static void SetQualityLevel(int index)
        {
        }
    }

    public static class ScreenCapture
    {
        // No drawing: the screenshot request is only logged.
        public static void CaptureScreenshot(string filename)
        {
            Debug.Log("CaptureScreenshot: " + filename);
        }
    }
}
