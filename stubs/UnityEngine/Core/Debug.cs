// Stand-in for UnityEngine.Debug: log lines to standard output, no drawing.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        static readonly object s_Lock = new object();

        static void Write(string prefix, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            lock (s_Lock) Console.Out.WriteLine(prefix + text);
        }

        public static void Log(object message) { Write("", message); }
        public static void LogWarning(object message) { Write("[Warning] ", message); }
        public static void LogError(object message) { Write("[Error] ", message); }
        /// <summary>
        /// The context argument is ignored; Unity uses it only to point at the object in the
        /// editor.
        /// </summary>
        public static void LogError(object message, Object context) { Write("[Error] ", message); }
        public static void LogException(Exception exception) { Write("[Exception] ", exception); }

        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public class UnityException : Exception
    {
        public UnityException() { }
        public UnityException(string message) : base(message) { }
    }
}
