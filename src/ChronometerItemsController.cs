// Countdown in seconds saved in the player prefs under its key; it becomes available when it reaches zero.
using UnityEngine;

[System.Serializable]
public class ChronometerItemsController
{
	[System.Serializable]
	public class ChronoData
	{
		public float timeLeft;
		public bool isAvailable;
	}

	public ChronoData data = new ChronoData();

	private string prefsKey;
	private float timeBetween;
	private float firstTime;
	private bool mustStopToSave;

	public ChronometerItemsController(string prefsKey, float timeBetween) : this(prefsKey, timeBetween, timeBetween)
	{
	}

	public ChronometerItemsController(string prefsKey, float timeBetween, float firstTime)
	{
		this.prefsKey = prefsKey;
		this.timeBetween = timeBetween;
		this.firstTime = firstTime;
	}

	// Restores the saved countdown; with none saved it starts finished, or else at firstTime (0 ends on the first AddTime).
	public void Load(bool startFinished = false)
	{
		string json = Singleton<ManagerPlayerPrefs>.instance.GetString(prefsKey, string.Empty);
		if (json != string.Empty && json != "{}")
		{
			JsonUtility.FromJsonOverwrite(json, data);
		}
		else
		{
			data.isAvailable = startFinished;
			data.timeLeft = startFinished ? 0 : firstTime;
		}
	}

	// True only on the call that ends the countdown.
	public bool AddTime(double timeAmount)
	{
		if (data.isAvailable)
			return false;
		data.timeLeft -= (float)timeAmount;
		if (data.timeLeft <= 0)
		{
			data.timeLeft = 0;
			data.isAvailable = true;
		}
		Save();
		return data.isAvailable;
	}

	public void Reload()
	{
		data.timeLeft = timeBetween;
		data.isAvailable = false;
		Save();
	}

	public void StopSave(bool mustStopToSave)
	{
		this.mustStopToSave = mustStopToSave;
	}

	void Save()
	{
		if (!mustStopToSave)
			Singleton<ManagerPlayerPrefs>.instance.SetString(prefsKey, JsonUtility.ToJson(data));
	}
}
