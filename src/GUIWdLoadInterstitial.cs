/*
 * Waits delay seconds after being enabled, then asks the ads chronometer manager to load its ads
 * preview.
 */
using UnityEngine;
using System.Collections;

public class GUIWdLoadInterstitial : MonoBehaviour {

	public float delay=0.3F;

	void OnEnable () {
		StartCoroutine(_ShowVideoDelay());			
	}

	private IEnumerator _ShowVideoDelay(){
		yield return CoroutineUtil.WaitForUnscaledSeconds(delay);
		Singleton<ManagerAdsChronometer>.instance.LoadAdsPreview();
	}
}
