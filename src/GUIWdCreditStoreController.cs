/*
 * Drives the hard-currency store panel. It shows the no-ads label until any market item has been
 * bought and manages the watch-video reward widgets and the gold icon tween. It closes the panel
 * by refreshing the top bar and deactivating the credit store's instantiated panel. While enabled,
 * it listens for ad rewards becoming available.
 */
using UnityEngine;

public class GUIWdCreditStoreController : MonoBehaviour {

	public UIWidget wdVideoOff;
	public UIWidget wdVideoReward;
	public UIWidget wdVideoRewardCompleted;
	public TweenScale tweenGoldIcon;

	public UILabel lbNoAds;

	void OnEnable(){
		ManagerAds.OnAdsRewardAvailable += OnAdsRewardAvailable;

		Singleton<ManagerTime>.instance.CheckInternetPopup();

		NGUITools.SetActive(lbNoAds.gameObject, !Singleton<ManagerBilling>.instance.HasBuyAnyMarketItem);

		// Back closes the store only when it was opened because hard currency was missing.
		if (Singleton<ManagerBilling>.instance.OpenFromNeedHard){
			Singleton<BackButton>.instance.AddAction(CloseCreditStorePopUp);
		}
	}

	void OnDisable(){
		ManagerAds.OnAdsRewardAvailable -= OnAdsRewardAvailable;

		// Removal mirrors the OnEnable condition; it must read OpenFromNeedHard before that flag
		// is reset below.
		if (Singleton<ManagerBilling>.instance != null && Singleton<ManagerBilling>.instance.OpenFromNeedHard && Singleton<BackButton>.instance != null){
			Singleton<BackButton>.instance.RemoveAction(CloseCreditStorePopUp);
		}

		if (Singleton<ManagerBilling>.instance != null){
			Singleton<ManagerBilling>.instance.OpenFromNeedHard = false;
		}
	}

	public void CloseCreditStorePopUp(){
		GUIWdTopBar.instance.UpdateTopBarButtons();
		NGUITools.SetActive(Singleton<ManagerCreditStore>.instance.pnInstantiate, false);
	}

	public void GoToRoulette(){
		CloseCreditStorePopUp();
		Singleton<ManagerRoulette>.instance.LaunchRoulette();
	}

	/// <summary>
	/// The reward amount comes from the economy's ads settings, and ResetGoldVideoRewardWidget is
	/// passed as the completion callback.
	/// </summary>
	public void GiveCreditsByAds(){
		if (Singleton<ManagerAds>.instance.CanWathcVideoReward()){
			Singleton<ManagerAds>.instance.LoadVideoReward_GiveCurrency(
				new Price(Singleton<EconomyManager>.instance.adsDAO.GetHCToWatchVideo(), CurrencyType.HARD_CURRENCY),
				ResetGoldVideoRewardWidget);
		}
		// Afterwards, the off widget shows whenever no further video can be watched.
		NGUITools.SetActive(wdVideoOff.gameObject, !Singleton<ManagerAds>.instance.CanWathcVideoReward());
	}

	public void RewardAnimation(){
		NGUITools.SetActive(wdVideoRewardCompleted.gameObject, true);
		tweenGoldIcon.PlayForward();
	}

	/// <summary>
	/// Shows the reward widget only while another video can be watched, rewinds the gold tween, and
	/// hides the completed state that RewardAnimation showed.
	/// </summary>
	public void ResetGoldVideoRewardWidget(){
		NGUITools.SetActive(wdVideoReward.gameObject, Singleton<ManagerAds>.instance.CanWathcVideoReward());
		tweenGoldIcon.ResetToBeginning();
		NGUITools.SetActive(wdVideoRewardCompleted.gameObject, false);
	}

	private void OnAdsRewardAvailable(){
		NGUITools.SetActive(wdVideoReward.gameObject, Singleton<ManagerAds>.instance.CanWathcVideoReward());
	}
}
