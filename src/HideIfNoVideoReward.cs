/*
 * Keeps objectToHide active only while ManagerAds reports that a reward video can be watched. The
 * state is applied when the object is enabled and again on each OnAdsRewardAvailable event.
 */
using UnityEngine;


public class HideIfNoVideoReward : MonoBehaviour
{
	public GameObject objectToHide;

	void OnEnable()
	{
		ManagerAds.OnAdsRewardAvailable += OnAdsRewardAvailable;
		NGUITools.SetActive(objectToHide, Singleton<ManagerAds>.instance.CanWathcVideoReward(false));
	}

	void OnDisable()
	{
		ManagerAds.OnAdsRewardAvailable -= OnAdsRewardAvailable;
	}

	void OnAdsRewardAvailable()
	{
		NGUITools.SetActive(objectToHide, Singleton<ManagerAds>.instance.CanWathcVideoReward(false));
	}

}
