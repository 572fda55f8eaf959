using UnityEngine;
using System.Collections;

/// <summary>
/// A zone that can be loaded and unloaded by the streamer
/// </summary>


public class DRATAVIOStreamingZone : MonoBehaviour 
{
	public string zoneName;

	AsyncOperation async;

	bool isZoneLoaded;

	public void UnloadZone () 
	{
		// The flag makes repeated calls cheap, so a coroutine starts only on a state change.
		if(isZoneLoaded)
		{
			isZoneLoaded = false;
			// The string form of StartCoroutine is needed if the coroutine is ever to be stopped
			// by name.
			StartCoroutine ("StartUnloadZone");
		}
	}
	
	IEnumerator StartUnloadZone () 
	{
		yield return new WaitForSeconds (0.1f);
	}

	public void LoadZone () 
	{
		if(!isZoneLoaded)
		{
			isZoneLoaded = true;
			StartCoroutine ("StartLoadZone");
		}
	}

	IEnumerator StartLoadZone () 
	{
		yield return new WaitForSeconds (0.1f);
	}

}
