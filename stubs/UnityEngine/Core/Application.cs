// Stand-in for UnityEngine.Application (Unity engine): an Android player; Quit ends the host's loop.
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }

    public static class Application
    {
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static bool isEditor => false;
        public static bool isPlaying => true;
        /// <summary>
        /// Identifier and version here come from an environment variable or fixed text, while Unity
        /// reports the app's own bundle identifier and version.
        /// </summary>
        public static string identifier => Environment.GetEnvironmentVariable("APP_IDENTIFIER") ?? "com.example.game";
        public static string version => "1.0";
        public static int targetFrameRate { get; set; } = -1;

        public static string persistentDataPath
        {
            get
            {
                string p = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") ?? Path.Combine(AppContext.BaseDirectory, "persistent");
                Directory.CreateDirectory(p);
                return p;
            }
        }

        public static SystemLanguage systemLanguage
        {
            get
            {
                var c = CultureInfo.CurrentUICulture;
                if (c.Name.StartsWith("zh", StringComparison.OrdinalIgnoreCase))
                    return c.Name.Contains("TW") || c.Name.Contains("HK") || c.Name.Contains("Hant") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
                if (string.IsNullOrEmpty(c.Name)) return SystemLanguage.English;
                while (!c.Parent.Equals(CultureInfo.InvariantCulture)) c = c.Parent;
                string n = c.EnglishName.Split(' ', '(')[0];
                return Enum.TryParse(n, true, out SystemLanguage l) ? l : SystemLanguage.Unknown;
            }
        }

        public static void Quit() => Engine.s_QuitRequested = true;
        /// <summary>
        /// Only prints the URL, while Unity opens it.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }
}
