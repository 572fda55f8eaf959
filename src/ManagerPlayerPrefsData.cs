/*
 * Serializable save metadata: stored keys, last save time and id, device name and play time. Reset
 * clears these, keeps id, deviceName and isPlayedYet, and copies id into lastIdSaved.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ManagerPlayerPrefsData {
	public List<string> keys = new List<string>();
	public long lastTimeSaved;
	public string lastIdSaved;
	public string id;
	public string deviceName;
	public float playerGlobalPlayTime;
	public string idGooglePlay;
	public bool isPlayedYet;
	public void Reset() {
		lastTimeSaved = 0;
		lastIdSaved = id;
		keys = new List<string>();
		playerGlobalPlayTime = 0;
		idGooglePlay = string.Empty;
	}
}
