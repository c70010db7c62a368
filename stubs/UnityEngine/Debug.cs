// Stand-in for Unity's Debug: log lines go to the host's output.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            EngineHost.Output(Text(message));
        }

        /// <summary>
        /// In this stub, warnings and errors get a text prefix; Unity keeps the message unchanged
        /// and records its log type.
        /// </summary>
        public static void LogWarning(object message)
        {
            EngineHost.Output("Warning: " + Text(message));
        }

        public static void LogError(object message)
        {
            EngineHost.Output("Error: " + Text(message));
        }

        public static void LogException(Exception exception)
        {
            EngineHost.Output(exception.GetType().Name + ": " + exception.Message + Environment.NewLine + exception.StackTrace);
        }

        private static string Text(object message)
        {
            return message == null ? "Null" : message.ToString();
        }
    }
}
