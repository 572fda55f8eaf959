/*
 * Shows the ad banner delay seconds after being enabled, checking at that moment that the ads
 * manager exists, and hides the banner on disable.
 */
using UnityEngine;
using System.Collections;

public class GUIWdLoadBanner : MonoBehaviour {

	public float delay = 0.2F;

	void OnEnable () {
		StartCoroutine(_ShowBannerDelay());
	}

	void OnDisable(){
		if (Singleton<ManagerAds>.instance != null){
			Singleton<ManagerAds>.instance.HideAdBanner();
		}
	}

	private IEnumerator _ShowBannerDelay(){
		yield return CoroutineUtil.WaitForUnscaledSeconds(delay);
		if (Singleton<ManagerAds>.instance != null){
			Singleton<ManagerAds>.instance.ShowAdBanner();
		}
	}
}
