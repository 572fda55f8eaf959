/*
 * Hides the ad banner whenever enabled, if the ads manager exists.
 */
using UnityEngine;

public class GUIWdHideBanner : MonoBehaviour {

	void OnEnable () {
		if (Singleton<ManagerAds>.instance != null){
			Singleton<ManagerAds>.instance.HideAdBanner();
		}		
	}

}
