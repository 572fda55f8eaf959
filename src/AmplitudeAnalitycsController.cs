/*
 * Forwards game analytics calls to the Amplitude SDK as events and user properties. The
 * constructor initialises the shared Amplitude.Instance with the given key and switches SDK
 * logging off. Every other method goes through that same singleton, so an instance should be built
 * before any event is sent. Most methods pack their arguments into a fresh dictionary, keyed by
 * strings that mirror the parameter names, and pass it to logEvent under a fixed event name. Three
 * methods set user properties instead, and the tutorial methods log bare events.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Implements IAnalitycsEvents, as GameAnalitycsController does, and keeps no state of its own.
/// Every call reads Amplitude.Instance afresh, so all instances of this class share one SDK
/// session.
/// </summary>
public class AmplitudeAnalitycsController : IAnalitycsEvents {
	/// <summary>
	/// Logging is turned off before init runs, so the SDK's own logging is already disabled during
	/// initialisation; init receives the key exactly as passed.
	/// </summary>
	public AmplitudeAnalitycsController(string key) 
	{ 
		Amplitude amplitude = Amplitude.Instance;
		amplitude.logging = false;

		amplitude.init(key);
	} 

	/// <summary>
	/// setOnceUserProperty keeps only the first value written for this property. Later calls with a
	/// newer timestamp leave the original in place, unlike the two overwriting properties below.
	/// </summary>
	public void FirstUpdateSession(string timeStamp)
	{
		Amplitude.Instance.setOnceUserProperty("FirstUpdateSession",timeStamp);
	}

	/// <summary>
	/// Overwrites the user property on every call. The property key keeps the spelling Atributtion,
	/// so that is the name stored in Amplitude.
	/// </summary>
	public void Atributtion(string attributtion)
	{
		Amplitude.Instance.setUserProperty("Atributtion",attributtion);
	}

	/// <summary>
	/// The raw float is stored as the user property, while the GameAnalytics implementation reports
	/// a bucketed range label instead.
	/// </summary>
	public void GlobalSpend(float globalSpend)
	{
		Amplitude.Instance.setUserProperty("GlobalSpend",globalSpend);
	}


	public void StartApp(string local_time, string week_day,int consecutive_days,int total_sessions,float total_time_in_app)
	{
		// Each Add below uses a distinct literal key, so Dictionary.Add does not throw here;
		// adding the same key twice would throw ArgumentException before logEvent is reached.
		Dictionary<string , object> parametros = new Dictionary<string, object> ();
		
		parametros.Add ("local_time", local_time);
		parametros.Add ("week_day", week_day);
		parametros.Add ("consecutive_days", consecutive_days);
		parametros.Add ("total_sessions", total_sessions);
		parametros.Add ("total_time_in_app", total_time_in_app);
		
		Amplitude.Instance.logEvent("start_app", parametros);
	}
	
	/// <summary>
	/// The method is spelled ExittApp, but the event sent is close_app, and that is the name that
	/// appears in Amplitude.
	/// </summary>
	public void ExittApp(float session_length, string local_time,string week_day)
	{
		Dictionary<string , object> parametros = new Dictionary<string, object> ();
		
		parametros.Add ("session_length", session_length);
		parametros.Add ("local_time", local_time);
		parametros.Add ("week_day", week_day);
		
		Amplitude.Instance.logEvent("close_app", parametros);
	}
	
	/// <summary>
	/// Sent as IAP_purchase. usd_price is boxed as a float, so it carries float precision; 4.99 is
	/// stored as the nearest float value.
	/// </summary>
	public void PurchaseMarket(string id_item, string iap_type, float usd_price, string local_time,string week_day )
	{
		Dictionary<string , object> parametros = new Dictionary<string, object> ();
		
		parametros.Add ("id_item", id_item);
		parametros.Add ("iap_type", iap_type);
		parametros.Add ("usd_price", usd_price);
		parametros.Add ("local_time", local_time);
		parametros.Add ("week_day", week_day);
		
		Amplitude.Instance.logEvent("IAP_purchase", parametros);
	}
	
	/// <summary>
	/// start_game carries only the car id and its upgrade level, both boxed as ints.
	/// </summary>
	public void StartGame(int car_id, int car_upgrade_level)
	{
		Dictionary<string , object> parametros = new Dictionary<string, object> ();
		
		parametros.Add ("car_id", car_id);
		parametros.Add ("car_upgrade_level", car_upgrade_level);
		
		Amplitude.Instance.logEvent("start_game", parametros);
	}
	
	/// <summary>
	/// Sent as vehicle_purchased. All four values are ints passed through without any range check,
	/// so discount_applied is whatever integer the caller supplies.
	/// </summary>
	public void UnlockCar(int car_id, int currency_paid, int bp_paid,int discount_applied)
	{
		Dictionary<string , object> parametros = new Dictionary<string, object> ();
		
		parametros.Add ("car_id", car_id);
		parametros.Add ("currency_paid", currency_paid);
		parametros.Add ("bp_paid", bp_paid);
		parametros.Add ("discount_applied", discount_applied);
		
		Amplitude.Instance.logEvent("vehicle_purchased", parametros);
	}
	
	/// <summary>
	/// Sent as upgrade_purchased. Both cost kinds are always added, even when one of them is zero.
	/// </summary>
	public void UpgradeCar(int car_id, int upgrade_level, int upgrade_currency_cost,int upgrade_bp_cost)
	{
		Dictionary<string , object> parametros = new Dictionary<string, object> ();
		
		parametros.Add ("car_id", car_id);
		parametros.Add ("upgrade_level", upgrade_level);
		parametros.Add ("upgrade_currency_cost", upgrade_currency_cost);
		parametros.Add ("upgrade_bp_cost", upgrade_bp_cost);
		
		Amplitude.Instance.logEvent("upgrade_purchased", parametros);
	}
	
	
	/// <summary>
	/// All five card slots are always added. A null card reward is still stored under its key,
	/// because Dictionary accepts null values.
	/// </summary>
	public void UserGetGacha(string gacha_type,string card_1_reward,string card_2_reward,string card_3_reward,string card_4_reward,string card_5_reward)
	{
		Dictionary<string , object> parametros = new Dictionary<string, object> ();
		
		parametros.Add ("gacha_type", gacha_type);
		parametros.Add ("card_1_reward", card_1_reward);
		parametros.Add ("card_2_reward", card_2_reward);
		parametros.Add ("card_3_reward", card_3_reward);
		parametros.Add ("card_4_reward", card_4_reward);
		parametros.Add ("card_5_reward", card_5_reward);
		
		Amplitude.Instance.logEvent("gacha_obtained", parametros);
	}
	
	/// <summary>
	/// Here car_id is a string, while StartGame and UnlockCar take an int, so the property keeps
	/// whatever type the caller passes. All three reward triples are always added, giving thirteen
	/// properties in total.
	/// </summary>
	public void ChallengeStart(string car_id,
	                           string challenge_type,
	                           int challenge_id,
	                           int requirement,
	                           string reward1_Type,
	                           int reward1_Id,
	                           int reward1_Amount,
	                           string reward2_Type,
	                           int reward2_Id,
	                           int reward2_Amount,
	                           string reward3_Type,
	                           int reward3_Id,
	                           int reward3_Amount)
	{
		Dictionary<string , object> parametros = new Dictionary<string, object> ();
		
		parametros.Add ("car_id", car_id);
		parametros.Add ("challenge_type", challenge_type);
		parametros.Add ("challenge_id", challenge_id);
		parametros.Add ("requirement", requirement);
		
		parametros.Add ("reward1_Type", reward1_Type);
		parametros.Add ("reward1_Id", reward1_Id);
		parametros.Add ("reward1_Amount", reward1_Amount);
		
		parametros.Add ("reward2_Type", reward2_Type);
		parametros.Add ("reward2_Id", reward2_Id);
		parametros.Add ("reward2_Amount", reward2_Amount);
		
		parametros.Add ("reward3_Type", reward3_Type);
		parametros.Add ("reward3_Id", reward3_Id);
		parametros.Add ("reward3_Amount", reward3_Amount);
		
		Amplitude.Instance.logEvent("challenge_start", parametros);
	}
	
	/// <summary>
	/// Sent as challenge_ends. is_first_time is boxed as a bool rather than turned into a string,
	/// unlike the flag in ForcedToLow.
	/// </summary>
	public void ChallengeEnd(string car_id,
	                         string challenge_type,
	                         int challenge_id,
	                         string result,
	                         bool is_first_time,                         
	                         float score,	                       
	                         float score_target)
	{
		Dictionary<string , object> parametros = new Dictionary<string, object> ();
		
		parametros.Add ("car_id", car_id);
		parametros.Add ("challenge_type", challenge_type);
		parametros.Add ("challenge_id", challenge_id);
		parametros.Add ("result", result);
		parametros.Add ("is_first_time", is_first_time);
		parametros.Add ("score", score);
		parametros.Add ("score_target", score_target);
		
		Amplitude.Instance.logEvent("challenge_ends", parametros);
	}

	/// <summary>
	/// The property keys copy the parameter names exactly, including reeward_id and
	/// rerroll_reward_id. Renaming a parameter leaves the event unchanged, but editing a key string
	/// changes the property name Amplitude receives.
	/// </summary>
	public void ChallengeClaimReward(string reeward_id,
	                                 int reward_value,
	                                 string rerroll_reward_id,
	                                 int rerroll_reward_value,
	                                 string reward_1,
	                                 int reward_1_value,
	                                 string reward_2,
	                                 int reward_2_value,
	                                 string reward_3,
	                                 int reward_3_value)
	{
		Dictionary<string , object> parametros = new Dictionary<string, object> ();

		parametros.Add ("reeward_id", reeward_id);
		parametros.Add ("reward_value", reward_value);
		parametros.Add ("rerroll_reward_id", rerroll_reward_id);
		parametros.Add ("rerroll_reward_value", rerroll_reward_value);
		
		parametros.Add ("reward_1", reward_1);
		parametros.Add ("reward_1_value", reward_1_value);
		
		parametros.Add ("reward_2", reward_2);
		parametros.Add ("reward_2_value", reward_2_value);
		
		parametros.Add ("reward_3", reward_3);
		parametros.Add ("reward_3_value", reward_3_value);
		
		Amplitude.Instance.logEvent("claim_challenge_reward", parametros);
		
	}
	
	/// <summary>
	/// Logs back_to_garage with an empty dictionary, so the event has a name but no properties.
	/// </summary>
	public void BackToGarage()
	{
		Dictionary<string , object> parametros = new Dictionary<string, object> ();
		Amplitude.Instance.logEvent("back_to_garage", parametros);
	}	

	/// <summary>
	/// Reported under the event name missions. The keys missionReward and rewardX2 are camel case,
	/// while MissionClaim uses mission_reward and reward_x2, so the reward ends up under different
	/// property names in the two events.
	/// </summary>
	public void MissionTimeOut(int mission_id,string mission_type,float mission_target,int slot,string result,float missionReward,bool rewardX2)
	{
		Dictionary<string , object> parametros = new Dictionary<string, object> ();
		
		parametros.Add ("mission_id", mission_id);
		parametros.Add ("mission_type", mission_type);
		parametros.Add ("mission_target", mission_target);
		parametros.Add ("slot", slot);
		parametros.Add ("result", result);
		parametros.Add ("missionReward", missionReward);
		parametros.Add ("rewardX2", rewardX2);
		
		Amplitude.Instance.logEvent("missions", parametros);
	}

	/// <summary>
	/// Same fields as MissionTimeOut minus result, logged as claim_mission with snake_case reward
	/// keys.
	/// </summary>
	public void MissionClaim(int mission_id,string mission_type,float mission_target,int slot,float mission_reward,bool reward_x2)
	{
		Dictionary<string , object> parametros = new Dictionary<string, object> ();

		parametros.Add ("mission_id", mission_id);
		parametros.Add ("mission_type", mission_type);
		parametros.Add ("mission_target", mission_target);
		parametros.Add ("slot", slot);
		parametros.Add ("mission_reward", mission_reward);
		parametros.Add ("reward_x2", reward_x2);
		
		Amplitude.Instance.logEvent("claim_mission", parametros);
	}



	/// <summary>
	/// Logged under the event name badges with four properties, badge_type being the only string.
	/// </summary>
	public void BulleyePicked (int badge_id,int car_id, int upgrade_level, string badge_type)
	{
		Dictionary<string , object> parametros = new Dictionary<string, object> ();
		
		parametros.Add ("badge_id", badge_id);
		parametros.Add ("car_id", car_id);
		parametros.Add ("upgrade_level", upgrade_level);
		parametros.Add ("badge_type", badge_type);
		
		Amplitude.Instance.logEvent("badges", parametros);
	}

	/// <summary>
	/// reward is the only double argument in this class and is boxed as a double; fill_perc stays a
	/// float.
	/// </summary>
	public void BadgesClaim (int car_id, int upgrade_level,bool is_x2,float fill_perc, double reward)
	{
		Dictionary<string , object> parametros = new Dictionary<string, object> ();
		
		parametros.Add ("car_id", car_id);
		parametros.Add ("upgrade_level", upgrade_level);
		parametros.Add ("is_x2", is_x2);
		parametros.Add ("fill_perc", fill_perc);
		parametros.Add ("reward", reward);
		
		Amplitude.Instance.logEvent("claim_badges", parametros);
	}


	/// <summary>
	/// Sent as incentivized_video_played. It shares the local_time and week_day keys with
	/// start_app, close_app and IAP_purchase.
	/// </summary>
	public void IncentivedVideoPlayed(string video_location, string local_time, string week_day,float currency_earned)
	{
		Dictionary<string , object> parametros = new Dictionary<string, object> ();
		
		parametros.Add ("video_location", video_location);
		parametros.Add ("local_time", local_time);
		parametros.Add ("week_day", week_day);
		parametros.Add ("currency_earned", currency_earned);
		
		Amplitude.Instance.logEvent("incentivized_video_played", parametros);
	}


	/// <summary>
	/// Single-property event carrying only the access attribution string.
	/// </summary>
	public void IAPStoreAccess(string access_attribution)
	{
		Dictionary<string , object> parametros = new Dictionary<string, object> ();
		
		parametros.Add ("access_attribution", access_attribution);
		
		Amplitude.Instance.logEvent("iap_store_access", parametros);
	}


	/// <summary>
	/// Both the vanity type index (int) and its name (string) are sent, under separate keys.
	/// </summary>
	public void VanityPurchase (int car_id,int upgrade_level, int vanity_type_index, string vanity_type,float vanity_price,string vanity_id)
	{
		Dictionary<string , object> parametros = new Dictionary<string, object> ();
		
		parametros.Add ("car_id", car_id);
		parametros.Add ("upgrade_level", upgrade_level);
		parametros.Add ("vanity_type_index", vanity_type_index);
		parametros.Add ("vanity_type", vanity_type);
		parametros.Add ("vanity_price", vanity_price);
		parametros.Add ("vanity_id", vanity_id);
		
		Amplitude.Instance.logEvent("vanity_purchase", parametros);
	}

	/// <summary>
	/// rouletteType keeps its camel-case key, while the reward float is stored under reward, the
	/// same key claim_badges uses.
	/// </summary>
	public void RouletteClaim(float reward,string rouletteType)
	{
		Dictionary<string , object> parametros = new Dictionary<string, object> ();
		parametros.Add ("reward", reward);
		parametros.Add ("rouletteType", rouletteType);
		Amplitude.Instance.logEvent("claim_roulette", parametros);
	}

	public void ForcedToLow(bool forced)
	{
		Dictionary<string , object> parametros = new Dictionary<string, object> ();
		// The flag is sent as a string: true becomes "0" and false becomes "1". The GameAnalytics
		// implementation uses the same mapping, so both services record the same value.
		parametros.Add ("low", (forced ? "0": "1"));
		Amplitude.Instance.logEvent("ForcedToLow", parametros);
	}

	public void DetectedRam(bool ram)
	{
		Dictionary<string , object> parametros = new Dictionary<string, object> ();
		// Uses the same string mapping as ForcedToLow: ram true gives "0", false gives "1".
		parametros.Add ("detectedRam", (ram ? "0": "1"));
		Amplitude.Instance.logEvent("DetectedRam", parametros);
	}

	/// <summary>
	/// Reported under banner_godzilla, with the height boxed as a float.
	/// </summary>
	public void BannerTooHigh(float height)
	{
		Dictionary<string , object> parametros = new Dictionary<string, object> ();
		parametros.Add ("height", height);
		Amplitude.Instance.logEvent("banner_godzilla", parametros);
	}

	#region Tutorial steps

	/// <summary>
	/// Tutorial steps use the logEvent overload with no properties. These names start with a
	/// capital T, while GameAnalitycsController sends tutorialStep01 to tutorialStep10 with a
	/// lowercase t.
	/// </summary>
	public void TutorialStep01()
	{
		Amplitude.Instance.logEvent("TutorialStep01");
	}

	public void TutorialStep02()
	{
		Amplitude.Instance.logEvent("TutorialStep02");
	}

	public void TutorialStep03()
	{
		Amplitude.Instance.logEvent("TutorialStep03");
	}

	public void TutorialStep04()
	{
		Amplitude.Instance.logEvent("TutorialStep04");
	}

	public void TutorialStep05()
	{
		Amplitude.Instance.logEvent("TutorialStep05");
	}

	public void TutorialStep06()
	{
		Amplitude.Instance.logEvent("TutorialStep06");
	}

	public void TutorialStep07()
	{
		Amplitude.Instance.logEvent("TutorialStep07");
	}

	public void TutorialStep08()
	{
		Amplitude.Instance.logEvent("TutorialStep08");
	}

	public void TutorialStep09()
	{
		Amplitude.Instance.logEvent("TutorialStep09");
	}

	public void TutorialStep10()
	{
		Amplitude.Instance.logEvent("TutorialStep10");
	}


	#endregion


	
}
