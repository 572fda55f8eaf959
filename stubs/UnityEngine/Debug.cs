// Stand-in for UnityEngine.Debug: each log is one line on standard output (warnings and errors prefixed).
using System;
using System.Linq;

namespace UnityEngine
{
    public static class Debug
    {
        public static bool isDebugBuild => true;
        static void W(string prefix, object m) => Console.Out.WriteLine(prefix + (m == null ? "Null" : m.ToString()));
        public static void Log(object message) => W("", message);
        public static void LogWarning(object message) => W("Warning: ", message);
        public static void LogError(object message) => W("Error: ", message);
        public static void LogException(Exception e)
        {
            // Keeps four stack lines and drops reflection frames; Unity logs the full trace.
            var lines = (e.StackTrace ?? "").Split('\n').Where(l => !l.Contains(" System.Reflection.") && !l.Contains("InvokeStub_")).Take(4);
            W("Error: ", (e.GetType().Name + ": " + e.Message + "\n" + string.Join("\n", lines)).TrimEnd());
        }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color = default, float duration = 0f, bool depthTest = true) { }
    }
}
