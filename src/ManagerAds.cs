using UnityEngine;

// Shows the game's ads: the banner, interstitials (the network's or the in-house pop-up) and rewarded videos,
// which it counts against the economy's limit until ManagerAdsChronometer resets them.
public class ManagerAds : Singleton<ManagerAds> {

	public delegate void AdsRewardAvailable();
	// Raised after a rewarded video was watched (currentsAdsView is then INTERSTICIAL_REWARD).
	public static event AdsRewardAvailable OnAdsRewardAvailable;

	// In-house (purchase) interstitial pop-up, instantiated under the UI root.
	public GUIWdCustomAds pnCustomAds;
	// Last ad shown, as (int)ADS_TYPE_CONTROLLER; -1 before any.
	public int currentsAdsView = -1;

	string KEY_PLAYERPREFS { get { return Application.bundleIdentifier + "_ManagerAds_videoRewardsViewed"; } }

	// Rewarded videos watched since the last reset, kept in prefs like the reset chronometer.
	int videoRewardsViewed {
		get { return Singleton<ManagerPlayerPrefs>.instance.GetInt(KEY_PLAYERPREFS, 0); }
		set { Singleton<ManagerPlayerPrefs>.instance.SetInt(KEY_PLAYERPREFS, value); }
	}

	// Buyers see no banner (the credit store's lbNoAds offers this); their interstitials follow the purchaser profile.
	public void ShowAdBanner(){
		if (Singleton<ManagerBilling>.instance.HasBuyAnyMarketItem) return;
		HeyzapController.ShowBanner();
	}

	public void HideAdBanner(){
		HeyzapController.HideBanner();
	}

	// A video needs internet and a loaded ad; with needLimit, also fewer videos watched than the economy allows.
	public bool CanWathcVideoReward(bool needLimit = false){
		if (!Singleton<ManagerTime>.instance.isInternetAvailable || !HeyzapController.IsRewardedVideoAvailable()) return false;
		return !needLimit || videoRewardsViewed < Singleton<EconomyManager>.instance.adsDAO.MaxVideoRewardsAvailable();
	}

	// Plays a rewarded video and runs onRewarded when it was watched; otherwise raises HeyzapController.OnAdsFailed.
	public void LoadVideoReward(DoSomethingOnCloseAds onRewarded){
		if (!CanWathcVideoReward()){
			HeyzapController.Failed();
			return;
		}
		currentsAdsView = (int)ADS_TYPE_CONTROLLER.INTERSTICIAL_REWARD;
		HeyzapController.ShowRewardedVideo(delegate {
			videoRewardsViewed++;
			onRewarded();
			if (OnAdsRewardAvailable != null) OnAdsRewardAvailable();
		});
	}

	// Rewarded video of the credit store: gives reward, then runs onDone.
	public void LoadVideoReward_GiveCurrency(Price reward, DoSomethingOnCloseAds onDone){
		LoadVideoReward(delegate {
			Singleton<ManagerBilling>.instance.Give(reward);
			Singleton<ManagerAnalitycs>.instance.IncentivedVideoPlayed(Analitycs_INCENTIVE_VIDEO_TYPE.CREDIT_STORE, reward.amount);
			onDone();
		});
	}

	// Interstitial: INTERSTICIAL_PURCHASE opens the in-house pop-up, any other type the network's ad.
	public void ShowAdVideo(ADS_TYPE_CONTROLLER type){
		currentsAdsView = (int)type;
		if (type == ADS_TYPE_CONTROLLER.INTERSTICIAL_PURCHASE){
			NGUITools.AddChild(UIRootController.currentUIRoot, pnCustomAds.gameObject).GetComponent<GUIWdCustomAds>().Init(CustomAdsClosed);
		}else{
			HeyzapController.ShowInterstitial();
		}
	}

	void CustomAdsClosed(){
		Logger.Log("ManagerAds", "In-house ad closed");
	}

	public void ResetVideoRewards(){
		videoRewardsViewed = 0;
	}
}
