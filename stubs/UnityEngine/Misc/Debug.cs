// Stand-in for UnityEngine.Debug (Unity engine): log lines go to standard output.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>The player runs as a release build.</summary>
        public static bool isDebugBuild => false;

        public static void Log(object message) => Console.Out.WriteLine(Text(message));
        public static void Log(object message, Object context) => Log(message);
        /// <summary>
        /// Here the level becomes a text prefix and the context is dropped; Unity records the level
        /// as a log type and links the context in the editor.
        /// </summary>
        public static void LogWarning(object message) => Console.Out.WriteLine("Warning: " + Text(message));
        public static void LogWarning(object message, Object context) => LogWarning(message);
        public static void LogError(object message) => Console.Out.WriteLine("Error: " + Text(message));
        public static void LogError(object message, Object context) => LogError(message);
        public static void LogException(Exception exception) => Console.Out.WriteLine("Exception: " + exception);
        public static void LogException(Exception exception, Object context) => LogException(exception);
        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
        public static void LogWarningFormat(string format, params object[] args) => LogWarning(string.Format(format, args));
        public static void LogErrorFormat(string format, params object[] args) => LogError(string.Format(format, args));

        private static string Text(object message) => message == null ? "Null" : message.ToString();
    }
}
