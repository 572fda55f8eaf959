using System.Collections;
using UnityEngine;

// Coroutine helpers.
public static class CoroutineUtil
{
	// Waits in real time, ignoring Time.timeScale (pauses set it to 0).
	public static IEnumerator WaitForUnscaledSeconds(float seconds)
	{
		float end = Time.realtimeSinceStartup + seconds;
		while (Time.realtimeSinceStartup < end)
			yield return null;
	}
}
