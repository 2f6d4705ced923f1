// Stands in for UnityEngine.Debug: log lines to standard output (warnings/errors marked), DrawLine does nothing (no renderer).
using System;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>Stand-in: every line logged also goes here (tests may listen); null by default.</summary>
        public static event Action<string, string> LogWritten;

        static void Write(string level, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.Out.WriteLine(level.Length == 0 ? text : level + ": " + text);
            Action<string, string> handler = LogWritten;
            if (handler != null) handler(level, text);
        }

        public static void Log(object message) { Write("", message); }
        public static void LogWarning(object message) { Write("Warning", message); }
        public static void LogError(object message) { Write("Error", message); }
        public static void LogException(Exception exception) { Write("Exception", exception); }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
    }
}
