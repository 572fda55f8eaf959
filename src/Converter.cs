using UnityEngine;

// Time, speed and distance text for labels; speeds and distances follow the player's units setting.
public static class Converter
{
	const float MS_TO_KMH = 3.6f, MS_TO_MPH = 2.236936f, M_TO_MILES = 0.000621371f;

	static bool isKmh { get { return Singleton<ManagerPlayerSettigns>.instance.units == Units.KMH; } }

	// "hh:mm:ss"; without showHours the hours appear only when there are any.
	public static string SecondsToHhMmSs(double seconds, bool showHours = true)
	{
		int s = Mathf.Max(0, (int)seconds);
		int h = s / 3600, m = s / 60 % 60;
		return showHours || h > 0 ? string.Format("{0:00}:{1:00}:{2:00}", h, m, s % 60) : string.Format("{0:00}:{1:00}", m, s % 60);
	}

	// "mm:ss", or "mm:ss.ff" with hundredths.
	public static string SecondsToRaceTime(float seconds, bool withHundredths = false)
	{
		seconds = Mathf.Max(0f, seconds);
		int m = (int)(seconds / 60), s = (int)seconds % 60;
		return withHundredths ? string.Format("{0:00}:{1:00}.{2:00}", m, s, (int)(seconds * 100) % 100) : string.Format("{0:00}:{1:00}", m, s);
	}

	public static string MSToCurrentUnits(float metersPerSecond, bool withUnit = false)
	{
		int v = Mathf.RoundToInt(metersPerSecond * (isKmh ? MS_TO_KMH : MS_TO_MPH));
		return withUnit ? v + " " + (isKmh ? "km/h" : "mph") : v.ToString();
	}

	// Kilometres or miles, with one decimal when asked.
	public static string MetersToCurrentUnits(float meters, bool withDecimal, bool withUnit)
	{
		float v = isKmh ? meters / 1000f : meters * M_TO_MILES;
		string text = withDecimal ? v.ToString("0.0", System.Globalization.CultureInfo.InvariantCulture) : ((int)v).ToString();
		return withUnit ? text + " " + (isKmh ? "km" : "mi") : text;
	}
}
