/*
 * Sends the same analytics calls to the GameAnalytics SDK, mostly as design events whose id
 * carries every argument. Each event method joins a fixed name and its arguments with colons into
 * one string and calls NewDesignEvent, so the parameters live in the event id rather than in
 * separate fields. User-level data goes into custom dimensions instead: the first-session
 * timestamp, the attribution string and a bucketed spend range. The first-session check is
 * persisted through ManagerPlayerPrefs under a key built from the bundle identifier, so it
 * survives restarts.
 */
using UnityEngine;
using GameAnalyticsSDK;

public class GameAnalitycsController : IAnalitycsEvents {
	
	/// <summary>
	/// Takes no key and does no setup, unlike the Amplitude controller's constructor.
	/// </summary>
	public GameAnalitycsController()
	{
	}

	/// <summary>
	/// Prefix for this class's stored keys; for a bundle id a.b it gives
	/// "a.b_GameAnalitycsController_". FirstUpdateSession appends "_FirstUpdateSession", so the
	/// full key contains two underscores in a row.
	/// </summary>
	private string KEY_PLAYERPREFS
	{
		get{
			return Application.bundleIdentifier + "_GameAnalitycsController_";
		}
	}

	public void FirstUpdateSession(string timeStamp)
	{
		// An absent key reads back as string.Empty, which the check below treats as not yet
		// recorded.
		string firstTime = Singleton<ManagerPlayerPrefs>.instance.GetString (KEY_PLAYERPREFS + "_FirstUpdateSession", string.Empty);
		
		// Both tests match the same empty string. A non-empty stored value means dimension 01 was
		// already set on an earlier call, so nothing is sent and the first timestamp stays. If
		// timeStamp itself is empty, the stored value remains empty and the next call sets the
		// dimension again.
		if (firstTime == string.Empty || firstTime.Length == 0)
		{
			// Concatenating string.Empty turns a null timeStamp into an empty string for the
			// dimension.
			GameAnalytics.SetCustomDimension01 (timeStamp + string.Empty);
			Singleton<ManagerPlayerPrefs>.instance.SetString (KEY_PLAYERPREFS + "_FirstUpdateSession", timeStamp);
		}
	}

	public void Atributtion(string attributtion)
	{
		// Custom dimension 02 holds the attribution string and is replaced on every call.
		GameAnalytics.SetCustomDimension02(attributtion);
	}

	/// <summary>
	/// Reports spend as a range label in dimension 03 rather than the raw number: ranges 5 wide
	/// below 50 and 10 wide from 50 up.
	/// </summary>
	public void GlobalSpend(float globalSpend)
	{
		//Vamos a buscar los rango de valores
		if(globalSpend < 50)
		{
			// The int cast truncates toward zero: 23.7 / 5 = 4.74 → 4 → 20, giving "[20,25]", and
			// exactly 45 gives "[45,50]". For negative input, -7 gives -1.4 → -1 → "[-5,0]", while
			// -3 gives "[0,5]".
			int rango1 = (int)((float)globalSpend / 5f) * 5;
			int rango2 = rango1 + 5;
			
			GameAnalytics.SetCustomDimension03("["+rango1+","+rango2+"]");
		}
		else
		{
			// For example, 87 / 10 = 8.7 → 8 → 80 gives "[80,90]", and exactly 50 gives "[50,60]".
			int rango1 = (int)((float)globalSpend / 10f) * 10;
			int rango2 = rango1 + 10;
			GameAnalytics.SetCustomDimension03("["+rango1+","+rango2+"]");
		}
	}

	/// <summary>
	/// Ints and floats are turned into text by their default ToString, which follows the current
	/// culture, so total_time_in_app may show a comma as its decimal separator on some devices. Any
	/// colon inside a string argument becomes a separator just like the ones added here.
	/// </summary>
	public void StartApp(string local_time, string week_day,int consecutive_days,int total_sessions,float total_time_in_app)
	{
		/*
		start_app
		local_time
		week_day
		consecutive_days
		total_sessions  Integer  (+1 in each app start)
		total_time_in_app
		
		*/
		
		GameAnalytics.NewDesignEvent ("start_app" + ":" 
		                              + local_time + ":"
		                              + week_day + ":"
		                              + consecutive_days + ":"
		                              + total_sessions + ":"
		                              + total_time_in_app,1f);
	}
	
	/// <summary>
	/// For example, 12.5, "10", "Mon" produce close_app:12.5:10:Mon in a culture that uses a dot as
	/// its decimal separator.
	/// </summary>
	public void ExittApp(float session_length, string local_time,string week_day)
	{
		/*
		close_app
		session_length
		local_time
		week_day
		
		*/
		GameAnalytics.NewDesignEvent ("close_app" + ":" 
		                              + session_length + ":"
		                              + local_time + ":"
		                              + week_day,1f);
	}
	
	/// <summary>
	/// usd_price becomes part of the event id, so each distinct price and time of purchase yields a
	/// distinct id.
	/// </summary>
	public void PurchaseMarket(string id_item, string iap_type, float usd_price, string local_time,string week_day )
	{
		/*
		IAP_purchase
		id_item
		iap_type
		usd_price
		local_time
		week_day
		
		*/
		GameAnalytics.NewDesignEvent ("IAP_purchase" + ":" 
		                              + id_item + ":"
		                              + iap_type + ":"
		                              + usd_price + ":"
		                              + local_time + ":"
		                              + week_day,1f);
	}
	
	/// <summary>
	/// Ints print as plain digits, so car 3 at level 2 gives start_game:3:2.
	/// </summary>
	public void StartGame(int car_id, int car_upgrade_level)
	{
		/*
		start_game
		car_id
		car_upgrade_level
		
		*/
		GameAnalytics.NewDesignEvent ("start_game" + ":" 
		                              + (car_id) + ":"
		                              + (car_upgrade_level),1f);
	}
	
	/// <summary>
	/// The amounts are part of the string, so purchases with different prices or discounts are
	/// recorded as different ids.
	/// </summary>
	public void UnlockCar(int car_id, int currency_paid, int bp_paid,int discount_applied)
	{
		/*
		vehicle_purchased:{car_id}:{currency_paid}:{bp_paid}:{discount_applied}
		car_id -> integer
		currency_paid -> integer
		bp_paid -> integer
		discount_applied -> integer
		*/
		
		GameAnalytics.NewDesignEvent ("vehicle_purchased" + ":" 
		                              + (car_id) + ":"
		                              + (currency_paid) + ":"
		                              + (bp_paid) + ":"
		                              + (discount_applied),1f);
	}
	
	/// <summary>
	/// All four arguments are ints, so swapping two of them at a call site changes the id without
	/// any compile error.
	/// </summary>
	public void UpgradeCar(int car_id, int upgrade_level, int upgrade_currency_cost,int upgrade_bp_cost)
	{
		/*
		upgrade_purchased:{car_id}:{upgrade_level}:{upgrade_currency_cost}:{upgrade_bp_cost}
		car_id -> integer
		upgrade_level -> Integer
		upgrade_currency_cost -> integer
		upgrade_bp_cost -> integer
		*/
		
		GameAnalytics.NewDesignEvent ("upgrade_purchased" + ":" 
		                              + (car_id) + ":"
		                              + (upgrade_level) + ":"
		                              + (upgrade_currency_cost) + ":"
		                              + (upgrade_bp_cost),1f);
	}
	
	
	/// <summary>
	/// A null card reward concatenates as an empty string, leaving two colons in a row rather than
	/// throwing.
	/// </summary>
	public void UserGetGacha(string gacha_type,string card_1_reward,string card_2_reward,string card_3_reward,string card_4_reward,string card_5_reward)
	{
		/*
		gacha_obtained:gacha_type:card_1_reward:card_2_reward:card_3_reward:card_4_reward:card_5_reward
		gacha_type
		card_1_reward
		card_2_reward
		card_3_reward
		card_4_reward
		card_5_reward
		*/
		
		GameAnalytics.NewDesignEvent ("gacha_obtained"+ ":" 
		                              + gacha_type + ":" 
		                              + card_1_reward + ":"
		                              + card_2_reward + ":"
		                              + card_3_reward + ":"
		                              + card_4_reward + ":"
		                              + card_5_reward,1f); 
	}
	
	/// <summary>
	/// Thirteen values follow the name in parameter order. Only values go into the id, so the
	/// spellings in the comment below never reach the event.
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
		/*
		challenge_start:{car_id}:{challenge_type}:{challenge_id}:{requirement}:{reward1_Type}:{reward1_Id}:{reward1_Ammount}:{reward2_Type}:{reward2_Id}:{reward2_Ammount}:{reward3_Type}:{reward3_Id}:{reward3_Ammount}
		car_id
		challenge_type
		challenge_id
		requirement
		reward1_Type
		reward1_Id
		reward1_Amount
		reward2_Type
		reward2_Id
		reward2_Amount
		reward3_Type
		reward3_Id
		reward3_Amount
		*/
		
		GameAnalytics.NewDesignEvent ("challenge_start"+ ":" 
		                              + car_id + ":" 
		                              + challenge_type + ":"
		                              + challenge_id + ":"
		                              + requirement + ":"
		                              
		                              
		                              + reward1_Type + ":"
		                              + reward1_Id + ":"
		                              + reward1_Amount + ":"
		                              + reward2_Type + ":"
		                              + reward2_Id + ":"
		                              + reward2_Amount + ":"
		                              + reward3_Type + ":"
		                              + reward3_Id + ":"
		                              + reward3_Amount,1f); 
	}
	
	/// <summary>
	/// is_first_time is a bool and prints as True or False; the scores follow float formatting.
	/// </summary>
	public void ChallengeEnd(string car_id,
	                         string challenge_type,
	                         int challenge_id,
	                         string result,
	                         bool is_first_time,                         
	                         float score,	                       
	                         float score_target)
	{
		GameAnalytics.NewDesignEvent ("challenge_ends"+ ":"
		                              + car_id + ":" 
		                              + challenge_type + ":"
		                              + challenge_id + ":"
		                              + result + ":"
		                              + is_first_time + ":" 
		                              + score + ":"
		                              + score_target,1f); 
	}

	/// <summary>
	/// Ten values in parameter order. Unlike the Amplitude version, the names reeward_id and
	/// rerroll_reward_id never reach the event, because only the values are concatenated.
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
		GameAnalytics.NewDesignEvent ("claim_challenge_reward" + ":"
		                              + reeward_id + ":" 
		                              + reward_value + ":"
		                              + rerroll_reward_id + ":"
		                              + rerroll_reward_value + ":"
		                              + reward_1 + ":" 
		                              + reward_1_value + ":"
		                              + reward_2 + ":"
		                              + reward_2_value + ":"
			+ reward_3 + ":"
			+ reward_3_value,1f); 

		
	}
	
	/// <summary>
	/// Sends back_to_garage: with a trailing colon, and the int 1 converts implicitly to the float
	/// value argument.
	/// </summary>
	public void BackToGarage()
	{
		GameAnalytics.NewDesignEvent ("back_to_garage"+ ":",1); 
	}	
	
	/// <summary>
	/// Reported under missions; rewardX2 prints as True or False at the end of the id.
	/// </summary>
	public void MissionTimeOut(int mission_id,string mission_type,float mission_target,int slot,string result,float missionReward,bool rewardX2)
	{
		GameAnalytics.NewDesignEvent ("missions"+ ":"
		                              + mission_id + ":" 
		                              + mission_type + ":"
		                              + mission_target + ":"
		                              + slot + ":"
		                              + result + ":"
		                              + missionReward + ":" 
		                              + rewardX2,1f); 
	}

	/// <summary>
	/// Same segments as MissionTimeOut minus result, under claim_mission.
	/// </summary>
	public void MissionClaim(int mission_id,string mission_type,float mission_target,int slot,float mission_reward,bool reward_x2)
	{
		GameAnalytics.NewDesignEvent ("claim_mission"+ ":"
		                              + mission_id + ":" 
		                              + mission_type + ":"
		                              + mission_target + ":"
		                              + slot + ":"
		                              + mission_reward + ":" 
		                              + reward_x2,1f); 
				
	}

	/// <summary>
	/// badges event with four segments, badge_type last.
	/// </summary>
	public void BulleyePicked (int badge_id, int car_id, int upgrade_level, string badge_type)
	{
		GameAnalytics.NewDesignEvent ("badges"+ ":"
		                              + badge_id + ":" 
		                              + car_id + ":"
		                              + upgrade_level + ":"
		                              + badge_type,1f); 
	}

	/// <summary>
	/// reward is the only double argument and is formatted by double.ToString, while is_x2 prints
	/// as True or False.
	/// </summary>
	public void BadgesClaim (int car_id, int upgrade_level,bool is_x2,float fill_perc, double reward)
	{
		GameAnalytics.NewDesignEvent ("claim_badges"+ ":"
		                              + car_id + ":" 
		                              + upgrade_level + ":"
		                              + is_x2 + ":"
		                              + fill_perc + ":"
		                              + reward,1f); 
	}

	/// <summary>
	/// For example, "shop", "10", "Mon", 50 give incentivized_video_played:shop:10:Mon:50.
	/// </summary>
	public void IncentivedVideoPlayed(string video_location, string local_time, string week_day,float currency_earned)
	{
		GameAnalytics.NewDesignEvent ("incentivized_video_played"+ ":"
		                              + video_location + ":" 
		                              + local_time + ":"
		                              + week_day + ":"
		                              + currency_earned,1f); 
	}


	/// <summary>
	/// Only the attribution string follows the event name.
	/// </summary>
	public void IAPStoreAccess(string access_attribution)
	{
		GameAnalytics.NewDesignEvent ("iap_store_access"+ ":"
		                              + access_attribution,1f); 
	}


	/// <summary>
	/// Here the colon comes before each value instead of after it, which gives the same layout:
	/// vanity_purchase, then car, level, index, type, price and id.
	/// </summary>
	public void VanityPurchase (int car_id,int upgrade_level, int vanity_type_index, string vanity_type,float vanity_price,string vanity_id)
	{
		GameAnalytics.NewDesignEvent ("vanity_purchase"
		                              + ":" + car_id
		                              + ":" + upgrade_level
		                              + ":" + vanity_type_index 
		                              + ":" + vanity_type
		                              + ":" + vanity_price
		                              + ":" + vanity_id,1f);

	}

	/// <summary>
	/// For example, 100 and "daily" give claim_roulette:100:daily.
	/// </summary>
	public void RouletteClaim(float reward,string rouletteType)
	{
		GameAnalytics.NewDesignEvent ("claim_roulette"
		                              + ":" + reward + ":" 
		                              + rouletteType,1f);
	}

	/// <summary>
	/// Same mapping as the Amplitude version: true sends ForcedToLow:0, false sends ForcedToLow:1.
	/// </summary>
	public void ForcedToLow(bool forced)
	{
		GameAnalytics.NewDesignEvent ("ForcedToLow"
		                              + ":" + (forced ? "0": "1"),1f);
	}

	/// <summary>
	/// ram true sends DetectedRam:0, false sends DetectedRam:1.
	/// </summary>
	public void DetectedRam(bool ram)
	{
		GameAnalytics.NewDesignEvent ("DetectedRam"
		                              + ":" + (ram ? "0": "1"),1f);
	}

	/// <summary>
	/// The height is embedded in the id under banner_godzilla, formatted as a float.
	/// </summary>
	public void BannerTooHigh(float height)
	{
		GameAnalytics.NewDesignEvent ("banner_godzilla" + ":"
		                              + height,1f);
	}

	#region Tutorial steps
	/// <summary>
	/// Tutorial events use the NewDesignEvent overload without a value argument, and their names
	/// start with a lowercase t.
	/// </summary>
	public void TutorialStep01()
	{
		GameAnalytics.NewDesignEvent ("tutorialStep01");
	}
	
	public void TutorialStep02()
	{
		GameAnalytics.NewDesignEvent ("tutorialStep02");
	}
	
	public void TutorialStep03()
	{
		GameAnalytics.NewDesignEvent ("tutorialStep03");
	}
	
	public void TutorialStep04()
	{
		GameAnalytics.NewDesignEvent ("tutorialStep04");
	}
	
	public void TutorialStep05()
	{
		GameAnalytics.NewDesignEvent ("tutorialStep05");
	}
	
	public void TutorialStep06()
	{
		GameAnalytics.NewDesignEvent ("tutorialStep06");
	}
	
	public void TutorialStep07()
	{
		GameAnalytics.NewDesignEvent ("tutorialStep07");
	}
	
	public void TutorialStep08()
	{
		GameAnalytics.NewDesignEvent ("tutorialStep08");
	}
	
	public void TutorialStep09()
	{
		GameAnalytics.NewDesignEvent ("tutorialStep09");
	}
	
	public void TutorialStep10()
	{
		GameAnalytics.NewDesignEvent ("tutorialStep10");
	}
	#endregion
}
