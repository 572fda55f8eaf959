// An analytics back end (GameAnalytics, Amplitude): ManagerAnalitycs sends each game event to every one it holds.
public interface IAnalitycsEvents {
	/// <summary>
	/// Each member takes only plain strings, numbers and bools. Adding a member obliges every
	/// implementing back end to add it too.
	/// </summary>
	void FirstUpdateSession(string timeStamp);
	void Atributtion(string attributtion);
	void GlobalSpend(float globalSpend);
	/// <summary>
	/// Session counters arrive already computed: consecutive days and total sessions as ints, time
	/// in app as a float.
	/// </summary>
	void StartApp(string local_time, string week_day, int consecutive_days, int total_sessions, float total_time_in_app);
	void ExittApp(float session_length, string local_time, string week_day);
	void PurchaseMarket(string id_item, string iap_type, float usd_price, string local_time, string week_day);
	void StartGame(int car_id, int car_upgrade_level);
	/// <summary>
	/// Each currency spent on an unlock or upgrade, and any discount, is passed as a separate int.
	/// </summary>
	void UnlockCar(int car_id, int currency_paid, int bp_paid, int discount_applied);
	void UpgradeCar(int car_id, int upgrade_level, int upgrade_currency_cost, int upgrade_bp_cost);
	/// <summary>
	/// The five gacha cards are passed as five separate strings in card order, not as a collection.
	/// </summary>
	void UserGetGacha(string gacha_type, string card_1_reward, string card_2_reward, string card_3_reward, string card_4_reward, string card_5_reward);
	/// <summary>
	/// The three challenge rewards are flattened into three type, id and amount triples, in reward
	/// order.
	/// </summary>
	void ChallengeStart(string car_id, string challenge_type, int challenge_id, int requirement,
	                    string reward1_Type, int reward1_Id, int reward1_Amount,
	                    string reward2_Type, int reward2_Id, int reward2_Amount,
	                    string reward3_Type, int reward3_Id, int reward3_Amount);
	void ChallengeEnd(string car_id, string challenge_type, int challenge_id, string result, bool is_first_time, float score, float score_target);
	/// <summary>
	/// The claimed reward and the rerolled reward come first, then the three offered rewards as
	/// name and value pairs.
	/// </summary>
	void ChallengeClaimReward(string reeward_id, int reward_value, string rerroll_reward_id, int rerroll_reward_value,
	                          string reward_1, int reward_1_value, string reward_2, int reward_2_value, string reward_3, int reward_3_value);
	void BackToGarage();
	void MissionTimeOut(int mission_id, string mission_type, float mission_target, int slot, string result, float missionReward, bool rewardX2);
	/// <summary>
	/// The badge reward is a double, unlike the float amounts of the other events.
	/// </summary>
	void BadgesClaim(int car_id, int upgrade_level, bool is_x2, float fill_perc, double reward);
	void IncentivedVideoPlayed(string video_location, string local_time, string week_day, float currency_earned);
	void IAPStoreAccess(string access_attribution);
	void VanityPurchase(int car_id, int upgrade_level, int vanity_type_index, string vanity_type, float vanity_price, string vanity_id);
	void RouletteClaim(float reward, string rouletteType);
	void BannerTooHigh(float height);
	/// <summary>
	/// The tutorial has ten parameterless steps, one member each, so a back end implements all ten
	/// even where it records nothing.
	/// </summary>
	void TutorialStep01();
	void TutorialStep02();
	void TutorialStep03();
	void TutorialStep04();
	void TutorialStep05();
	void TutorialStep06();
	void TutorialStep07();
	void TutorialStep08();
	void TutorialStep09();
	void TutorialStep10();
}
