using System;
using UnityEngine;

// Picks the player's ad profile from the economy's ads tables: buyers get the purchaser row, the others the row
// for the days they have played without buying (the one with the most days not above theirs).
public class AdsPlayerManager : Singleton<AdsPlayerManager> {

	// Seconds between free gas-station refills (the ads tables hold no value for it).
	public float timeFuelStation = 300f;

	AdsPlayer profile;

	public int percentageHeizap { get { return Profile.percentageHeyzap; } }
	public int percentagePurchase { get { return Profile.percentageCrosspromo; } }
	public float secondsBetweenAds { get { return Profile.timeBetweenInterstitial; } }

	string KEY_PLAYERPREFS { get { return Application.bundleIdentifier + "_AdsPlayerManager_"; } }

	// Loaded on first use, so it does not depend on the order of the managers' Start.
	AdsPlayer Profile {
		get {
			if (profile == null) Load();
			return profile;
		}
	}

	void OnEnable(){
		AutoLoad.OnAutoLoadSignal += Load;
	}

	void OnDisable(){
		AutoLoad.OnAutoLoadSignal -= Load;
	}

	void Load(){
		// Each new calendar day the game is loaded on counts as one more day played.
		ManagerPlayerPrefs prefs = Singleton<ManagerPlayerPrefs>.instance;
		int days = prefs.GetInt(KEY_PLAYERPREFS + "daysPlayed", 0);
		string today = DateTime.Now.ToString("yyyy-MM-dd");
		if (prefs.GetString(KEY_PLAYERPREFS + "lastDayPlayed", string.Empty) != today){
			prefs.SetString(KEY_PLAYERPREFS + "lastDayPlayed", today);
			prefs.SetInt(KEY_PLAYERPREFS + "daysPlayed", ++days);
		}

		AdsDAO adsDAO = Singleton<EconomyManager>.instance.adsDAO;
		AdsPlayer[] players = adsDAO.GetAdsPlayers();
		if (Singleton<ManagerBilling>.instance.HasBuyAnyMarketItem || players.Length == 0){
			profile = adsDAO.GetAdsPlayerPurchaser();
			return;
		}
		Array.Sort(players, (a, b) => a.daysPlayedWithoutPurchase.CompareTo(b.daysPlayedWithoutPurchase));
		profile = players[0];
		foreach (AdsPlayer p in players){
			if (p.daysPlayedWithoutPurchase <= days) profile = p;
		}
	}
}
