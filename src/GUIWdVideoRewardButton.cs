/*
 * Shows either the claim-on or the claim-off widget depending on whether a reward video can be
 * watched, passing needLimit to that check. Refresh runs on enable, when internet becomes
 * available, on regained focus, and again half a second after each Refresh, so it keeps polling.
 * An ads failure forces the off state and stops polling until the next external refresh.
 */
using UnityEngine;
using System.Collections;

public class GUIWdVideoRewardButton : MonoBehaviour {

	public UIWidget wdClaimOn;
	public UIWidget wdClainOf;
	public UILabel lbNoVideoReason;

	public bool needLimit = false;

	void OnEnable() {
		ManagerTime.OnInternetAvaliableCallBack += Refresh;
		HeyzapController.OnAdsFailed += this.Failed;
		Refresh();
	}

	/// <summary>
	/// Also rewinds the reason label's tween that NoVideoEffect plays.
	/// </summary>
	void OnDisable() {
		ManagerTime.OnInternetAvaliableCallBack -= Refresh;
		HeyzapController.OnAdsFailed -= this.Failed;
		if (lbNoVideoReason != null) {
			lbNoVideoReason.GetComponent<TweenColor>().ResetToBeginning();
		}
		StopAllCoroutines();
	}

	void OnApplicationFocus(bool hasFocus){
		if (hasFocus) {
			StartCoroutine(RefreshCorroutine());
		}else{
			StopAllCoroutines();
		}
	}

	IEnumerator RefreshCorroutine() {
		yield return CoroutineUtil.WaitForUnscaledSeconds(0.5F);
		Refresh();
	}
	
	
	public void Refresh() {
		NGUITools.SetActive (wdClaimOn.gameObject, Singleton<ManagerAds>.instance.CanWathcVideoReward (needLimit));
		NGUITools.SetActive (wdClainOf.gameObject, !Singleton<ManagerAds>.instance.CanWathcVideoReward (needLimit));
		
		
		// The reason label gets one of two texts depending on internet availability; Failed sets
		// the same text as the no-internet case.
		if (!Singleton<ManagerTime>.instance.isInternetAvailable){
			lbNoVideoReason.text = "E";
		}else{
			lbNoVideoReason.text = "F";
		}
		
		// Stopping first leaves only one pending refresh, so the polling loop never doubles up.
		StopAllCoroutines();
		StartCoroutine(RefreshCorroutine());
	}
			
	private void Failed() {
		StopAllCoroutines();
		NGUITools.SetActive (wdClaimOn.gameObject, false);
		NGUITools.SetActive (wdClainOf.gameObject, true);
		lbNoVideoReason.text = "E";	
	}

	public void NoVideoEffect() {
		lbNoVideoReason.GetComponent<TweenColor>().PlayForward();
	}
}
