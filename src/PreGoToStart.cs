/*
 * Waits for the cloud player prefs to initialize, then loads the START scene and reports the
 * session start time to analytics, once per component.
 */
using System;
using UnityEngine;

public class PreGoToStart : MonoBehaviour
{

	bool flag; // solo se va a ejecutar la primera vez

	void OnEnable ()
	{
		ManagerPlayerPrefs.OnPlayerPrefsCloudInitialized += GoToStart;
	}

	void OnDisable ()
	{	
		ManagerPlayerPrefs.OnPlayerPrefsCloudInitialized -= GoToStart;
	}

	void GoToStart ()
	{
		if (!flag) {
			flag = true;
			ManagerScenes.instance.LoadMainScene (MainScene.START, true);
			// UTC time formatted as day/month/year hour:minute, with fields not zero-padded.
			ManagerAnalitycs.instance.FirstUpdateSession (System.DateTime.UtcNow.Day + "/" + System.DateTime.UtcNow.Month + "/" + System.DateTime.UtcNow.Year + " " + System.DateTime.UtcNow.Hour + ":" + System.DateTime.UtcNow.Minute);
		}
	}
}
