/*
 * Exposes ad settings read from the economy data. The single ads row supplies the first
 * interstitial time and the video reward values, while the player rows become AdsPlayer objects.
 * Each call to GetAdsPlayers or GetAdsPlayerPurchaser builds new AdsPlayer instances from the
 * stored rows instead of caching them.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class AdsDAO : GenericDAO {

	[SerializeField]
	private AdsBO adsBO;
	[SerializeField]
	private AdsPlayerBO[] adsPlayerBO;
	[SerializeField]
	private AdsPlayerPurchaserB0 adsPlayerPurchaserB0;

	/// <summary>
	/// The ads and ads_player_purchaser tables must each hold at least one row, because index 0 is
	/// read without a check.
	/// </summary>
	public AdsDAO (EconomyBO economyData) : base (economyData) {

		// Buscamos el unico de referencia
		adsBO 				= economyData.ads[0];
		adsPlayerBO 		= economyData.ads_player;
		adsPlayerPurchaserB0 = economyData.ads_player_purchaser[0];
	}

	public int GetTimeFirstIntersticial () {
		return adsBO.time_first_ad;
	}

	public AdsPlayer[] GetAdsPlayers () {

		List<AdsPlayer> listAdsPlayers = new List<AdsPlayer>();

		for (int i = 0; i < adsPlayerBO.Length; i++) {
			
			AdsPlayerBO x = adsPlayerBO [i];

			// Rows whose days_played_without_purchase is zero or negative are dropped, and the
			// remaining rows keep their table order.
			if(x.days_played_without_purchase > 0)
				listAdsPlayers.Add(new AdsPlayer (x.days_played_without_purchase, x.time_between_interstitial, x.percentage_heyzap, x.percentage_crosspromo));
		}

		return listAdsPlayers.ToArray();
	}

	/// <summary>
	/// The purchaser row skips the days filter that GetAdsPlayers applies, so it is returned
	/// whatever its days value.
	/// </summary>
	public AdsPlayer GetAdsPlayerPurchaser () {
		return new AdsPlayer (adsPlayerPurchaserB0.days_played_without_purchase, adsPlayerPurchaserB0.time_between_interstitial,
			                      adsPlayerPurchaserB0.percentage_heyzap, adsPlayerPurchaserB0.percentage_crosspromo);
	}

	public int GetHCToWatchVideo(){
		return adsBO.video_reward_sc;
	}

	public int MaxVideoRewardsAvailable(){
		return adsBO.max_amount_video_reward;
	}

	public int VideoRewardCoolDown(){
		return adsBO.video_reward_cooldown;
	}

}
