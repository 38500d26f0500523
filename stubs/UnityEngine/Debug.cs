// Stand-in for Unity's Debug: log text goes to standard error.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        private static void Write(string kind, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            lock (typeof(Debug))
            {
                Console.Error.WriteLine(kind.Length == 0 ? text : kind + ": " + text);
            }
        }

        public static void Log(object message) => Write("", message);
        public static void LogWarning(object message) => Write("Warning", message);
        public static void LogError(object message) => Write("Error", message);
        public static void LogException(Exception exception) => Write("Exception", exception);

        /// <summary>
        /// The body is empty here, so nothing is drawn; Unity draws the ray in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message)
        {
        }
    }
}
