using UnityEngine;

// Wrapper around the Heyzap ad network (banner, interstitial, rewarded video). No network SDK is linked in this build:
// every ad asked for is ready and plays to its end at once, with one log line.
public static class HeyzapController {

	public delegate void AdsFailed();
	// Raised when a rewarded video cannot be played.
	public static event AdsFailed OnAdsFailed;

	const string TAG = "HeyzapController";
	public static bool isBannerShown;

	public static bool IsRewardedVideoAvailable(){
		return true;
	}

	public static void ShowBanner(){
		if (!isBannerShown) Logger.Log(TAG, "Banner shown");
		isBannerShown = true;
	}

	public static void HideBanner(){
		if (isBannerShown) Logger.Log(TAG, "Banner hidden");
		isBannerShown = false;
	}

	public static void ShowInterstitial(){
		Logger.Log(TAG, "Interstitial shown and closed");
	}

	// Plays a rewarded video; onCompleted runs once it was watched to the end.
	public static void ShowRewardedVideo(DoSomethingOnCloseAds onCompleted){
		Logger.Log(TAG, "Rewarded video watched");
		onCompleted();
	}

	public static void Failed(){
		Logger.Log(TAG, "Rewarded video failed");
		if (OnAdsFailed != null) OnAdsFailed();
	}
}
