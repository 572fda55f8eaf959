using UnityEngine;

// Raises the save signals on loading screens (when asked to) and when the app pauses or quits, then flushes the prefs.
public class AutoSave : MonoBehaviour
{
	public delegate void AutosaveSignal();
	public static event AutosaveSignal OnAutosaveSignal;
	public static event AutosaveSignal OnAutosaveCloudSignal;

	// A cloud restore in progress rewrites the prefs; nothing is saved meanwhile.
	bool isSaveStopped;

	void OnEnable()
	{
		LoadingScene.OnLoadingScene += OnLoadingScene;
		ManagerPlayerPrefs.OnStopSave += OnStopSave;
	}

	void OnDisable()
	{
		LoadingScene.OnLoadingScene -= OnLoadingScene;
		ManagerPlayerPrefs.OnStopSave -= OnStopSave;
	}

	void OnStopSave(bool isStoped) { isSaveStopped = isStoped; }

	void OnLoadingScene(bool launchAutoSave)
	{
		if (launchAutoSave)
			Save();
	}

	void OnApplicationPause(bool paused)
	{
		if (paused)
			Save();
	}

	void OnApplicationQuit() { Save(); }

	void Save()
	{
		if (isSaveStopped)
			return;
		if (OnAutosaveSignal != null)
			OnAutosaveSignal();
		if (OnAutosaveCloudSignal != null)
			OnAutosaveCloudSignal();
		PlayerPrefs.Save();
	}
}
