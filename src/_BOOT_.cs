/*
 * Applies engine settings: the frame rate cap in Awake and optional auto-rotation in Start. It
 * then forces a garbage collection every GC_FrameFreq frames and unloads unused assets every
 * FreeResources_Seconds.
 */
using UnityEngine;
using System.Collections;

public class _BOOT_ : MonoBehaviour 
{	
	// ENGINE
	[Range(30, 120)] public int TargetFrameRate = 30;
	[Range(15, 600)] public int GC_FrameFreq = 30;
	[Range(30, 600)] public float FreeResources_Seconds = 60f;

	// GAME
	public bool AllowAutoRotation = true;	


	void Awake()
	{		
		Application.targetFrameRate = TargetFrameRate;
	}

	IEnumerator Start() 
	{		
		if(AllowAutoRotation) Screen.orientation = ScreenOrientation.AutoRotation;
		yield return new WaitForEndOfFrame();		
		
		StartCoroutine(FreeResources());		
	}

	void Update() 
	{
		// With the default of 30, collection runs on frames 30, 60, 90 and so on.
		if(Time.frameCount % GC_FrameFreq == 0) System.GC.Collect();
	}	

	IEnumerator FreeResources()
	{
		WaitForSeconds wait = new WaitForSeconds(FreeResources_Seconds);
		while(true)
		{
			// Each unload finishes before the wait begins, so the period is the unload time plus
			// the wait.
			yield return Resources.UnloadUnusedAssets();
			yield return wait;
		}
	}
}
