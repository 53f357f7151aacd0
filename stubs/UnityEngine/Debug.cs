// Stand-in for the Unity engine: Debug logging, routed to EngineLoop.Output ("Log: ", "Warning: ", "Error: ", "Exception: ").
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => EngineLoop.Emit("Log: " + message);
        public static void LogWarning(object message) => EngineLoop.Emit("Warning: " + message);
        public static void LogError(object message) => EngineLoop.Emit("Error: " + message);
        public static void LogException(Exception exception) => LogException(exception, null);
        /// <summary>
        /// Unlike Unity, the context is ignored and only the stack trace's first line is kept.
        /// </summary>
        public static void LogException(Exception exception, Object context)
        {
            string text = exception.GetType().Name + ": " + exception.Message;
            string stack = exception.StackTrace;
            if (!string.IsNullOrEmpty(stack)) text += "\n  " + stack.Split('\n')[0].Trim();
            EngineLoop.AddException(text);
            EngineLoop.Emit("Exception: " + text);
        }
    }
}
