// Stand-in for UnityEngine's Application, Screen, SystemInfo and QualitySettings: fixed phone-like values, settable where Unity lets you set them.
using System;
using System.IO;

namespace UnityEngine
{
    public enum SystemLanguage { Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown }
    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = 3 }
    /// <summary>
    /// Only Android is defined, and platform always reports it, whereas Unity reports the device
    /// the game actually runs on.
    /// </summary>
    public enum RuntimePlatform { Android }
    public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }
    public static class SleepTimeout { public const int NeverSleep = -1, SystemSetting = -2; }
    public struct Resolution { public int width, height, refreshRate; }

    public static class Application
    {
        public static string bundleIdentifier => "com.game.cars";
        public static string persistentDataPath
        {
            get
            {
                // Unity returns a per-application folder; here the path comes from GAME_DATA_DIR
                // or a .gamedata folder under the working directory, and is created on every read.
                var p = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                p = Path.GetFullPath(string.IsNullOrEmpty(p) ? ".gamedata" : p);
                Directory.CreateDirectory(p);
                return p;
            }
        }
        public static SystemLanguage systemLanguage => SystemLanguage.English;
        public static int targetFrameRate { get; set; } = -1;
        public static bool isPlaying => true;
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.Normal;
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        public static float dpi => 320f;
        public static bool fullScreen { get; set; } = true;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static Resolution currentResolution => new Resolution { width = width, height = height, refreshRate = 60 };
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; fullScreen = fullscreen; }
    }

    public static class SystemInfo
    {
        public static string deviceModel => "StandIn Phone";
        public static int systemMemorySize => 2048;
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; }
        public static int masterTextureLimit { get; set; }
    }
}
