// Stand-in for Unity's Debug: one line per call to standard output, prefixed with its level; also raises Application.logMessageReceived.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        internal static void Write(LogType type, string text, string stack = "")
        {
            string tag = type switch { LogType.Log => "Log", LogType.Warning => "Warning", LogType.Exception => "Exception", LogType.Assert => "Assert", _ => "Error" };
            Console.Out.WriteLine($"[{tag}] {text}");
            Application.Raise(text, stack, type);
        }
        public static void Log(object message) => Write(LogType.Log, message?.ToString() ?? "Null");
        /// <summary>
        /// The context object is ignored here and in the other context overloads, whereas Unity
        /// uses it to highlight that object in the Editor console.
        /// </summary>
        public static void Log(object message, Object context) => Log(message);
        public static void LogWarning(object message) => Write(LogType.Warning, message?.ToString() ?? "Null");
        public static void LogWarning(object message, Object context) => LogWarning(message);
        public static void LogError(object message) => Write(LogType.Error, message?.ToString() ?? "Null");
        public static void LogError(object message, Object context) => LogError(message);
        public static void LogFormat(string format, params object[] args) => Write(LogType.Log, string.Format(format, args));
        public static void LogWarningFormat(string format, params object[] args) => Write(LogType.Warning, string.Format(format, args));
        public static void LogErrorFormat(string format, params object[] args) => Write(LogType.Error, string.Format(format, args));
        public static void LogException(Exception exception)
        {
            string at = exception.StackTrace?.Split('\n')[0].Trim() ?? "";
            Write(LogType.Exception, $"{exception.GetType().Name}: {exception.Message} {at}", exception.StackTrace ?? "");
        }
        public static void LogException(Exception exception, Object context) => LogException(exception);
    }
}
