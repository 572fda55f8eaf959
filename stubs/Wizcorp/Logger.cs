// Stand-in for Wizcorp's logging utility (Wizcorp.Utils.Logger.Logger): writes through UnityEngine.Debug.
namespace Wizcorp.Utils.Logger
{
    public class Logger
    {
        public static void LogWarning(string tag, string message) => UnityEngine.Debug.LogWarning(tag + ": " + message);
    }
}
