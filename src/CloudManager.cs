/*
 * Routes cloud saves between the game and a GooglePlayCloud component added in Awake, and passes
 * its results on through static events. WriteData starts only one write at a time; a request that
 * arrives while isSaving is true just sets mustSave and raises OnGameCloudMustSaved(true).
 * GameCloudSaved copies the reported flag into isSaving, and when a write ends with mustSave
 * pending it asks ManagerPlayerPrefs.SaveCloud to start the waiting save. CloudReadData passes
 * downloaded text to OnCloudReadData listeners.
 */
using System;
using UnityEngine;

public class CloudManager : Singleton<CloudManager> {
	const string TAG = "CloudManager";
	
	// - Delegate for request the download cloud data -
	private static CloudReadData _OnCloudReadData;
	public static event CloudReadData OnCloudReadData {
		add {
			_OnCloudReadData += value;
		}
		remove {
			_OnCloudReadData -= value;
		}
	}
	
	// - Delegate and Event for launch the game cloud saved -
    public delegate void OnGameCloudSavedCallback(bool saving);
	private static OnGameCloudSavedCallback _OnGameCloudSaved;
    public static event OnGameCloudSavedCallback OnGameCloudSaved {
		add {
			_OnGameCloudSaved += value;
		}
		remove { 
			_OnGameCloudSaved -= value;
		}
    }
	
	// - Delegate and Event for launch the game cloud must saved -
	public delegate void OnGameCloudMustSavedCallback(bool mustSave);
	private static OnGameCloudMustSavedCallback _OnGameCloudMustSaved;
	public static event OnGameCloudMustSavedCallback OnGameCloudMustSaved {
		add {
			_OnGameCloudMustSaved += value;
		}
		remove { 
			_OnGameCloudMustSaved -= value;
		}
	}
	
	private SaveCloud cloudService;
	public bool isSaving;
	public bool mustSave;
	
	
	void Awake () {
		cloudService = base.gameObject.AddComponent<GooglePlayCloud>();
	}
	
	// - OnEnable -
	void OnEnable () {
		isSaving = false;
		mustSave = false;
	}
	
	// - Method for launch the download game
	public void LoadGame () {

		Logger.Log(TAG, "Downloading game data..");
		
		if (cloudService == null) {
			return;
		}
		
		cloudService.LoadData();
	}
	
	// - Method WriteData -
	public void WriteData (string datas, TimeSpan totalPlaytime) {

		if (cloudService == null) {
			return;
		}
		
		// A request made during a write keeps only the flag, not its data; the later save is
		// rebuilt by ManagerPlayerPrefs.SaveCloud.
		if (isSaving) {
			mustSave = true;
			if (_OnGameCloudMustSaved != null) {
				_OnGameCloudMustSaved(true);
			}
			Logger.Log(TAG, "Must waiting to finish WriteData game...");
			return;
		}

		Logger.Log(TAG, "WriteData new data game...");
		
		isSaving = true;
		if (_OnGameCloudMustSaved != null) {
			_OnGameCloudMustSaved(false);
		}

		// The string is sent as UTF-8 bytes; isSaving stays true until GameCloudSaved(false)
		// clears it.
		cloudService.WriteData(System.Text.Encoding.UTF8.GetBytes(datas), totalPlaytime);
	}
	
	// - Method for launch the download game -
	public void CloudReadData (string data) {
		Logger.Log(TAG, "CloudReadData: "+ data);
		if (_OnCloudReadData != null) {
			_OnCloudReadData(data);
		}
	}

	// - Method for launch GameCloudSaved event -
	public void GameCloudSaved (bool saving) {
		if (_OnGameCloudSaved != null) {
			_OnGameCloudSaved(saving);
		}
		
		isSaving = saving;
		// Example: WriteData, a second WriteData, then GameCloudSaved(false). The second call set
		// mustSave, so this branch clears it and starts exactly one new save.
		if (!saving && mustSave) {
			mustSave = false;
			ManagerPlayerPrefs.instance.SaveCloud();

			Logger.Log(TAG, "WriteData new data game because we have waiting to saved");
		}
	}
}
