/*
 * Every overload ends in UnityEngine.Debug. Each overload that takes a Color forwards to its
 * colourless form, so the tag and channel formatting lives in one place.
 */
using UnityEngine;

// The game's log: tagged lines written through UnityEngine.Debug; colours are ignored off-device.
public static class Logger
{
	public enum CHANNELS { TIME, BILLING }

	public static void Log(string message) { Debug.Log(message); }
	public static void Log(string tag, string message) { Debug.Log(tag + ": " + message); }
	public static void Log(string message, Color color) { Debug.Log(message); }
	public static void Log(string tag, string message, Color color) { Log(tag, message); }
	/// <summary>
	/// Channel BILLING, tag Shop and message Paid give "[BILLING] Shop: Paid".
	/// </summary>
	public static void Log(string tag, string message, CHANNELS channel) { Debug.Log("[" + channel + "] " + tag + ": " + message); }
	public static void Log(string tag, string message, Color color, CHANNELS channel) { Log(tag, message, channel); }

	public static void LogError(string message) { Debug.LogError(message); }
	public static void LogError(string tag, string message) { Debug.LogError(tag + ": " + message); }
	/// <summary>
	/// The context object is not passed to Debug.LogError, so the console entry is not linked to
	/// it.
	/// </summary>
	public static void LogError(string message, Color color, GameObject context) { Debug.LogError(message); }

	public static void LogWarning(string tag, string message) { Debug.LogWarning(tag + ": " + message); }
}
