// Stand-in for UnityEngine.Debug (Unity engine): one line per call to standard output with its level.
using System;

namespace UnityEngine
{
    public enum LogType { Error, Warning, Log, Exception }

    public static class Debug
    {
        public static void Log(object message) => Write(LogType.Log, message);
        public static void LogWarning(object message) => Write(LogType.Warning, message);
        public static void LogError(object message) => Write(LogType.Error, message);
        /// <summary>
        /// Unity logs the stack trace too; here only type, message and throwing method.
        /// </summary>
        public static void LogException(Exception exception) => Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message + (exception.TargetSite == null ? "" : " (at " + exception.TargetSite.DeclaringType?.Name + "." + exception.TargetSite.Name + ")"));

        static void Write(LogType type, object message) => Console.WriteLine("[" + type + "] " + (message ?? "Null"));
    }
}
