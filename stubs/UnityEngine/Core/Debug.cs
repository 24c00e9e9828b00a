// Stand-in for UnityEngine.Debug, written for this project from the game's calls: messages are printed and
// kept for the host (Host.Logs).
using System;

namespace UnityEngine
{
    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception
    }

    public static class Debug
    {
        private static void Write(LogType type, object message)
        {
            var text = message?.ToString() ?? "Null";
            Host.logs.Add((type, text));
            if (Host.PrintLogs)
                Console.WriteLine(type == LogType.Log ? text : $"[{type}] {text}");
        }

        public static void Log(object message) => Write(LogType.Log, message);

        public static void LogWarning(object message) => Write(LogType.Warning, message);

        public static void LogError(object message) => Write(LogType.Error, message);

        public static void LogError(object message, Object context) => Write(LogType.Error, message);

        public static void LogException(Exception exception) => Write(LogType.Exception, exception);
    }
}
