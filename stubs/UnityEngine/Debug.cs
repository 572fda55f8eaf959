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
        public static void Log(object message, Object context) => W("", message);
        public static void LogWarning(object message) => W("Warning: ", message);
        public static void LogWarning(object message, Object context) => W("Warning: ", message);
        public static void LogError(object message) => W("Error: ", message);
        public static void LogError(object message, Object context) => W("Error: ", message);
        public static void LogFormat(string format, params object[] args) => W("", string.Format(format, args));
        public static void LogWarningFormat(string format, params object[] args) => W("Warning: ", string.Format(format, args));
        public static void LogErrorFormat(string format, params object[] args) => W("Error: ", string.Format(format, args));
        public static void LogException(Exception exception, Object context) => LogException(exception);
        public static void LogException(Exception e)
        {
            var lines = (e.StackTrace ?? "").Split('\n').Where(l => !l.Contains(" System.Reflection.") && !l.Contains("InvokeStub_")).Take(4);
            W("Error: ", (e.GetType().Name + ": " + e.Message + "\n" + string.Join("\n", lines)).TrimEnd());
        }
        public static void Assert(bool condition) { if (!condition) LogError("Assertion failed"); }
        public static void Assert(bool condition, object message) { if (!condition) LogError(message); }
        public static void DrawLine(Vector3 start, Vector3 end, Color color = default, float duration = 0f, bool depthTest = true) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color = default, float duration = 0f, bool depthTest = true) { }
    }
}
