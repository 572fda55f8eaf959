/*
 * Tracks session counters and forwards gameplay analytics events to two IAnalitycsEvents
 * controllers, one of them for Amplitude. When mustShow is set, OnEnable builds both controllers,
 * loads the stored counters as JSON, counts a new session and reports app start, and OnDisable
 * reports app exit. Each reporting method that has a body returns early when mustShow is false;
 * otherwise it converts enums and ids to text and makes the same call on both controllers in turn.
 * UpdateTimes adds elapsed real time to the counters and is called on start, on exit and on each
 * auto-save, and a new-day signal updates the daily streak.
 */
using UnityEngine;
using System;

/// <summary>
/// JsonUtility writes and reads the whole object by field name, so renaming a public field drops
/// its stored value on the next load.
/// </summary>
[System.Serializable]
public class _ManagerAnalitycs
{
    public int consecutiveDaysPlaying=0;
    public int sessionNumber=0;
    public int dailySessionNumber=0;
    public float sessionTime=0;
    public float gameplayTime=0;
    public int gameplayPlayed = 0;
    /// <summary>
    /// Holds DateTime text written with the default ToString and read back with DateTime.Parse in
    /// OnNewDay, so both sides follow the current culture's date format.
    /// </summary>
    public String lastDayPlayed;

    /// <summary>
    /// Zeroes every counter but leaves lastDayPlayed as it is, which on a new object is null until
    /// UpdateTimes sets it.
    /// </summary>
    public void LoadDefault()
    {
        consecutiveDaysPlaying = 0;
        sessionNumber = 0;
        dailySessionNumber = 0;
        sessionTime = 0;
        gameplayTime = 0;
        gameplayPlayed = 0;
    }
}

#region MainClass
/// <summary>
/// Other code reaches it as Singleton&lt;ManagerAnalitycs&gt;.instance, as the campaign-tracking
/// callback does.
/// </summary>
public class ManagerAnalitycs : Singleton<ManagerAnalitycs>
{

    #region CONSTANTS

    // EVENTS
    public const string EVENT_START_APP = "start_app";
    public const string EVENT_CLOSE_APP = "close_app";
    public const string EVENT_IAP_PURCHASE = "IAP_purchase";
    public const string EVENT_INCENTIVED_VIDEO_PLAYED = "incentivized_video_played";
    public const string EVENT_IAP_STORE_ACCESS = "iap_store_access";
    public const string EVENT_START_GAME = "start_game";
    public const string EVENT_VEHICLE_UNLOCKED = "vehicle_purchased";
    public const string EVENT_VEHICLE_UPGRADE = "upgrade_purchased";

    public const string EVENT_GACHA_OBTAINED = "gacha_obtained";

    public const string EVENT_CHALLENGE_START = "challenge_start";
    public const string EVENT_CHALLENGE_END = "challenge_ends";
    public const string EVENT_CHALLENGUE_CLAIM = "claim_challenge_reward";

    public const string EVENT_BACK_TO_GARAGE = "back_to_garage";

    public const string EVENT_MISSIONS = "missions";
    public const string EVENT_BADGES = "badges";
    public const string EVENT_CLAIM_BADGES = "claim_badges";
    public const string EVENT_VANITY_UNLOCKED = "vanity_purchase";
    public const string EVENT_CLAIM_ROULETTE = "claim_roulette";
    public const string EVENT_CLAIM_MISSION = "claim_mission";
    public const string EVENT_BANNER_BIGGER = "banner_godzilla";

    #endregion

    #region PRIVATE VARIABLES
    /// <summary>
    /// Assigned only in OnEnable when mustShow is true; the event methods reach them only after
    /// their own mustShow check.
    /// </summary>
    private IAnalitycsEvents controllerGameAnalitycs;
    private IAnalitycsEvents controllerAmplitude;

    /// <summary>
    /// Realtime-since-startup value already added to the counters. UpdateTimes adds only the span
    /// after this mark and then moves the mark forward. It starts at 0, so the first update counts
    /// all time since startup.
    /// </summary>
    private float realTimeYetAdded;
    private string AmplitudeKey = "YOUR_AMPLITUDE_API_KEY";
    #endregion

    #region PUBLIC VARIABLES
    public _ManagerAnalitycs managerData=new _ManagerAnalitycs();
    /// <summary>
    /// If false, OnEnable builds no controllers, skips Load and reports no start, and the event
    /// methods do nothing. Save still runs on every auto-save signal and writes whatever
    /// managerData holds.
    /// </summary>
    public bool mustShow = true;
    #endregion

    #region KEY_PLAYERPREFS
    string KEY_PLAYERPREFS
    {
        get
        {
            // The bundle identifier prefix keeps this key separate for each app id.
            return Application.bundleIdentifier + "_GameAnalitycsController_";
        }
    }
    #endregion

    #region INIT_OBJECT
    void OnEnable()
    {
        // The day and auto-save handlers are attached on every enable, whatever mustShow is.
        ManagerTime.OnNewDay += this.OnNewDay;
        AutoSave.OnAutosaveSignal += Save;
        if (mustShow)
        {
            // Each enable builds new controllers and calls Load again. A disable/enable cycle
            // therefore counts another session and reports another start.
            controllerGameAnalitycs = new GameAnalitycsController();
            controllerAmplitude = new AmplitudeAnalitycsController(AmplitudeKey);
            // Load has to come before StartApp so the start event carries the loaded counters
            // after their increment.
            Load();

            StartApp();
        }
    }
    void OnDisable()
    {
        ManagerTime.OnNewDay -= this.OnNewDay;
        AutoSave.OnAutosaveSignal -= Save;
        if (mustShow)
        {
            // ExittApp calls UpdateTimes first, so the reported session time runs up to the moment
            // of disable.
            ExittApp();
        }
    }
    #endregion

    #region DATETIME METHODS
    /// <summary>
    /// Only the local hour as text, from 0 to 23; at 14:35 the result is "14".
    /// </summary>
    string LocalTime()
    {
        return DateTime.Now.Hour + "";
    }
    /// <summary>
    /// Maps the local day of week to a lowercase Spanish name without accents. The fallback string
    /// is returned only for a value that matches no case.
    /// </summary>
    String WeekDay()
    {
        DateTime now = DateTime.Now;
        switch (now.DayOfWeek)
        {
            case DayOfWeek.Monday:
                return "lunes";
            case DayOfWeek.Tuesday:
                return "martes";
            case DayOfWeek.Wednesday:
                return "miercoles";
            case DayOfWeek.Thursday:
                return "jueves";
            case DayOfWeek.Friday:
                return "viernes";
            case DayOfWeek.Saturday:
                return "sabado";
            case DayOfWeek.Sunday:
                return "domingo";
        }
        return "NOT_FOUND_DAY";
    }
    #endregion

    #region EVENTS

    public void FirstUpdateSession(String timeStamp)
    {
        if (!mustShow) { return; }
        controllerGameAnalitycs.FirstUpdateSession(timeStamp);
        controllerAmplitude.FirstUpdateSession(timeStamp);
    }
    /// <summary>
    /// CampaignTracking calls this with a campaign source it has already checked is non-empty.
    /// </summary>
    public void Atributtion(String attributtion)
    {
        if (!mustShow) { return; }
        controllerGameAnalitycs.Atributtion(attributtion);
        controllerAmplitude.Atributtion(attributtion);
    }
    public void GlobalSpend(float globalSpend)
    {
        if (!mustShow) { return; }
        controllerGameAnalitycs.GlobalSpend(globalSpend);
        controllerAmplitude.GlobalSpend(globalSpend);
    }
    public void StartApp()
    {
        if (!mustShow) { return; }

        String timeString = LocalTime();
        String weekDay = WeekDay();
        // The counters are updated before reporting, so gameplay time includes the span since the
        // last update; right after launch that span is all time since startup.
        UpdateTimes();
        controllerGameAnalitycs.StartApp(timeString, weekDay, managerData.consecutiveDaysPlaying, managerData.sessionNumber, managerData.gameplayTime);
        controllerAmplitude.StartApp(timeString, weekDay, managerData.consecutiveDaysPlaying, managerData.sessionNumber, managerData.gameplayTime);
    }
    public void ExittApp ()
    {
        if (!mustShow) { return; }
        String timeString = LocalTime();
        String weekDay=WeekDay();
        UpdateTimes();
        controllerGameAnalitycs.ExittApp(managerData.sessionTime, timeString, weekDay);
        controllerAmplitude.ExittApp(managerData.sessionTime, timeString, weekDay);
    }
    /// <summary>
    /// The IAP enum goes out as its member name, so renaming a member changes the reported value.
    /// </summary>
    public void PurchaseMarket (String itemPurchasedId, Analitycs_IAP_TYPE iap, float price)
    {
        if (!mustShow) { return; }
        String timeString = LocalTime();
        String weekDay = WeekDay();
        controllerGameAnalitycs.PurchaseMarket(itemPurchasedId, iap.ToString(), price, timeString, weekDay);
        controllerAmplitude.PurchaseMarket(itemPurchasedId, iap.ToString(), price, timeString, weekDay);
    }
    public void StartGame(int carId, int upgradeStep )
    {
        if (!mustShow) { return; }
        controllerGameAnalitycs.StartGame(carId, upgradeStep);
        controllerAmplitude.StartGame(carId, upgradeStep);
    }
    public void UnlockCar( int carId, int currencyPrice, int bpPrice, int discount = 0 )
    {
        if (!mustShow) { return; }

        controllerGameAnalitycs.UnlockCar(carId, currencyPrice, bpPrice, discount);
        controllerAmplitude.UnlockCar(carId, currencyPrice, bpPrice, discount);
    }
    public void UpgradeCar(int carId, int upgradeStep, int currecyPrice, int bpPrice)
    {
        if (!mustShow) { return; }
        controllerGameAnalitycs.UpgradeCar(carId, upgradeStep, currecyPrice, bpPrice);
        controllerAmplitude.UpgradeCar(carId, upgradeStep, currecyPrice, bpPrice);
    }

    public void UserGetGacha(Analitycs_GACHA_TYPE gachaType,
                             string reward1,
                             string reward2,
                             string reward3,
                             string reward4,
                             string reward5)
    {
        if (!mustShow) { return; }
        controllerGameAnalitycs.UserGetGacha(gachaType.ToString(),reward1,reward2,reward3,reward4,reward5);
        controllerAmplitude.UserGetGacha(gachaType.ToString(), reward1, reward2, reward3, reward4, reward5);
    }

    public void ChallengeStart(int carId, ChallengeType challengeMode, int challengeId, int requirement,
                               Analitycs_REWARD_TYPE reward1Type, int reward1Id, int reward1Amount,
                               Analitycs_REWARD_TYPE reward2Type, int reward2Id, int reward2Amount,
                               Analitycs_REWARD_TYPE reward3Type, int reward3Id, int reward3Amount)
    {
        if (!mustShow) { return; }

        // A carId of -1 is reported as the text "NONE"; any other id is sent as its decimal
        // string. Each reward type is sent as its enum member name.
        controllerGameAnalitycs.ChallengeStart(carId != -1 ? carId.ToString() : "NONE", challengeMode.ToString(), challengeId, requirement,
                                               reward1Type.ToString(), reward1Id, reward1Amount,
                                               reward2Type.ToString(), reward2Id, reward2Amount,
                                               reward3Type.ToString(), reward3Id, reward3Amount
                                              );
        controllerAmplitude.ChallengeStart(carId != -1 ? carId.ToString() : "NONE", challengeMode.ToString(), challengeId, requirement,
                                             reward1Type.ToString(), reward1Id, reward1Amount,
                                             reward2Type.ToString(), reward2Id, reward2Amount,
                                             reward3Type.ToString(), reward3Id, reward3Amount
                                            );
    }
    public void ChallengeEnd( int carId, ChallengeType challengeMode, int challengeId,
                              Analitycs_CHALLENGE_EXIT_STATUS result, bool is_first_time,
                              float score, float scoreTarget)
    {
        if (!mustShow) { return; }

        // Uses the same -1 to "NONE" rule as ChallengeStart, and the exit status goes out as its
        // enum name.
        controllerGameAnalitycs.ChallengeEnd(carId != -1 ? carId.ToString() : "NONE", challengeMode.ToString(), challengeId,
                                             result.ToString(),is_first_time, score,scoreTarget);
        controllerAmplitude.ChallengeEnd(carId != -1 ? carId.ToString() : "NONE", challengeMode.ToString(), challengeId,
                                             result.ToString(), is_first_time, score, scoreTarget);
    }

    public void ChallengeClaimReward(string reeward_id, int reward_value,
                                     string rerroll_reward_id, int rerroll_reward_value,
                                     String reward_1, int reward_1_value,
                                     String reward_2, int reward_2_value,
                                     String reward_3, int reward_3_value
                                     )
    {
        if (!mustShow) { return; }

        // The reward ids and values are passed through unchanged, in the same order, to both
        // controllers.
        controllerGameAnalitycs.ChallengeClaimReward(reeward_id, reward_value,
                                                     rerroll_reward_id, rerroll_reward_value,
                                                     reward_1, reward_1_value,
                                                     reward_2, reward_2_value,
                                                     reward_3, reward_3_value
                                                    );
        controllerAmplitude.ChallengeClaimReward(reeward_id, reward_value,
                                                     rerroll_reward_id, rerroll_reward_value,
                                                     reward_1, reward_1_value,
                                                     reward_2, reward_2_value,
                                                     reward_3, reward_3_value
                                                    );
    }

    public void BackToGarage()
    {
        if (!mustShow) { return; }

        controllerGameAnalitycs.BackToGarage();
        controllerAmplitude.BackToGarage();
    }

    public void MissionTimeOut(int missionId, MissionType missionType, float missionTarget, int slot, Analitycs_MISSION_TYPE result,  float missionReward, bool rewardX2)
    {
        if (!mustShow) { return; }

        // The mission type and result are sent as their enum member names, and the other values
        // are passed unchanged.
        controllerGameAnalitycs.MissionTimeOut(missionId, missionType.ToString(), missionTarget, slot, result.ToString(), missionReward, rewardX2);
        controllerAmplitude.MissionTimeOut(missionId, missionType.ToString(), missionTarget, slot, result.ToString(), missionReward, rewardX2);
    }
    
    public void BulleyePicked(int badgeId, int carId, int upgradeLevel, BulleyesRewardType badgeType)
    {
    }

    public void BadgesClaim(int carId, int upgradeLevel, bool isX2, float fillPerc, double reward)
    {
        if (!mustShow) { return; }

        controllerGameAnalitycs.BadgesClaim(carId, upgradeLevel, isX2, fillPerc, reward);
        controllerAmplitude.BadgesClaim(carId, upgradeLevel, isX2, fillPerc, reward);
    }

    public void IncentivedVideoPlayed(Analitycs_INCENTIVE_VIDEO_TYPE type, float currencyEarned)
    {
        if (!mustShow) { return; }

        String timeString = LocalTime();
        String weekDay = WeekDay();
        controllerGameAnalitycs.IncentivedVideoPlayed(type.ToString(),timeString,weekDay,currencyEarned);
        controllerAmplitude.IncentivedVideoPlayed(type.ToString(), timeString, weekDay, currencyEarned);
    }
    public void IAPStoreAccess(Analitycs_ACCESS_ATRIBUTION_TYPE type)
    {
        if (!mustShow) { return; }
        controllerGameAnalitycs.IAPStoreAccess(type.ToString());
        controllerAmplitude.IAPStoreAccess(type.ToString());
    }
    public void VanityPurchase(int carId, int upgradeLevel, int vanityTypeIndex, string vanityType, float vanityPrice, string vanityId)
    {
        if (!mustShow) { return; }

        controllerGameAnalitycs.VanityPurchase(carId, upgradeLevel, vanityTypeIndex, vanityType, vanityPrice, vanityId);
        controllerAmplitude.VanityPurchase(carId, upgradeLevel, vanityTypeIndex, vanityType, vanityPrice, vanityId);
    }
    public void RouletteClaim(float reward, Analitycs_ROULETTE_TYPE rouletteType)
    {
        if (!mustShow) { return; }

        controllerGameAnalitycs.RouletteClaim(reward, rouletteType.ToString());
        controllerAmplitude.RouletteClaim(reward, rouletteType.ToString());
    }
    
    public void ForcedToLow(bool forced)
    {
    }
    public void DetectedRam(bool ram)
    {
    }
    public void BannerTooHigh(float height)
    {
        if (!mustShow) { return; }

        controllerGameAnalitycs.BannerTooHigh(height);
        controllerAmplitude.BannerTooHigh(height);
    }

    #region TUTORIALS EVENTS
    /// <summary>
    /// Ten fixed tutorial step events. Each one makes the same argument-free call on both
    /// controllers after the mustShow check.
    /// </summary>
    public void TutorialStep01()
    {
        if (!mustShow) { return; }
        controllerGameAnalitycs.TutorialStep01();
        controllerAmplitude.TutorialStep01();
    }
    public void TutorialStep02()
    {
        if (!mustShow) { return; }
        controllerGameAnalitycs.TutorialStep02();
        controllerAmplitude.TutorialStep02();
    }
    public void TutorialStep03()
    {
        if (!mustShow) { return; }
        controllerGameAnalitycs.TutorialStep03();
        controllerAmplitude.TutorialStep03();
    }
    public void TutorialStep04()
    {
        if (!mustShow) { return; }
        controllerGameAnalitycs.TutorialStep04();
        controllerAmplitude.TutorialStep04();
    }
    public void TutorialStep05()
    {
        if (!mustShow) { return; }
        controllerGameAnalitycs.TutorialStep05();
        controllerAmplitude.TutorialStep05();
    }
    public void TutorialStep06()
    {
        if (!mustShow) { return; }
        controllerGameAnalitycs.TutorialStep06();
        controllerAmplitude.TutorialStep06();
    }
    public void TutorialStep07()
    {
        if (!mustShow) { return; }
        controllerGameAnalitycs.TutorialStep07();
        controllerAmplitude.TutorialStep07();
    }
    public void TutorialStep08()
    {
        if (!mustShow) { return; }
        controllerGameAnalitycs.TutorialStep08();
        controllerAmplitude.TutorialStep08();
    }
    public void TutorialStep09()
    {
        if (!mustShow) { return; }
        controllerGameAnalitycs.TutorialStep09();
        controllerAmplitude.TutorialStep09();
    }
    public void TutorialStep10()
    {
        if (!mustShow) { return; }
        controllerGameAnalitycs.TutorialStep10();
        controllerAmplitude.TutorialStep10();
    }
    #endregion

    #endregion

    #region SAVE & LOAD PLAYERPREFS
    void Save()
    {
        // UpdateTimes runs first so the saved JSON holds time up to this save. It also moves the
        // realtime mark, so a later update does not add the same span again.
        UpdateTimes();
        Singleton<ManagerPlayerPrefs>.instance.SetString(KEY_PLAYERPREFS, JsonUtility.ToJson(managerData));
    }
    void Load()
    {
        var json = Singleton<ManagerPlayerPrefs>.instance.GetString(KEY_PLAYERPREFS, string.Empty);
        // A missing entry and the text "{ }" both count as no stored data and lead to defaults.
        if (json != string.Empty && json != "{ }")
        {
            try
            {
                // Overwrites fields on the existing object, so a field missing from the JSON keeps
                // its current value.
                JsonUtility.FromJsonOverwrite(json, managerData);

                // Each successful load counts one new session. A stored sessionNumber of 4 becomes
                // 5, and dailySessionNumber rises the same way until OnNewDay zeroes it.
                managerData.sessionNumber++;
                managerData.dailySessionNumber++;

                // sessionTime restarts at 0 for the new session, while gameplayTime keeps adding
                // up across sessions.
                managerData.sessionTime = 0;
            }
            catch (InvalidCastException e)
            {
                Logger.LogWarning("ManagerAnalitycs", "Elemento mal parseado en Load: " + e.Message);
                LoadDefault();
            }
        }
        else
        {
            // With defaults, the session counters start at 0 instead of 1, because the increments
            // run only after a parsed load.
            LoadDefault();
        }
    }
    void LoadDefault()
    {
        // Replaces the object rather than clearing it, so any other reference to the old
        // managerData keeps the old values.
        managerData = new _ManagerAnalitycs();
        managerData.LoadDefault();
    }
    #endregion

    #region DATETIME CHANGES

    void OnNewDay()
    {
        // Parsed before lastDayPlayed is overwritten below, so the comparison uses the value
        // stored earlier.
        DateTime lastTimeStaved = DateTime.Parse(managerData.lastDayPlayed);
        DateTime lastTimeChecked = Singleton<ManagerTime>.instance.lastDateTime;

        // The daily session count restarts on each new-day signal, whatever the streak result.
        managerData.dailySessionNumber = 0;
        // Written with the default DateTime text form, the same form UpdateTimes writes and
        // DateTime.Parse reads.
        managerData.lastDayPlayed = lastTimeChecked + "";

        // The streak grows only when the stored calendar date is exactly one day after the checked
        // calendar date; any other gap resets it to zero.
        if ((lastTimeStaved.Date - lastTimeChecked.Date).TotalDays == 1)
        {
            managerData.consecutiveDaysPlaying++;
        }
        else
        {
            managerData.consecutiveDaysPlaying = 0;
        }
    }

    #endregion

    /// <summary>
    /// Adds the real time since the previous call to both the session and the total gameplay time,
    /// then stamps lastDayPlayed with the local time.
    /// </summary>
    void UpdateTimes()
    {
        DateTime timeNow = DateTime.Now;
        // realtimeSinceStartup is unscaled wall time. With the mark at 100 s and the clock at 160
        // s, this adds 60 s to each counter and moves the mark to 160.
        float deltaTime = Time.realtimeSinceStartup-realTimeYetAdded;

        realTimeYetAdded = Time.realtimeSinceStartup;

        managerData.sessionTime += deltaTime;
        managerData.gameplayTime += deltaTime;
        
        managerData.lastDayPlayed = timeNow.ToString();
    }


	/// <summary>
	/// Hard currency, tickets and NOT_FOUND map to their own reward types; every other currency
	/// value is reported as BLUE_PRINTS through the default branch.
	/// </summary>
	public static Analitycs_REWARD_TYPE typeByCurrency(CurrencyType currency){
        switch (currency) {
			case CurrencyType.HARD_CURRENCY:
                return Analitycs_REWARD_TYPE.HARD_CURRENCY;
			case CurrencyType.TICKET_CURRENCY:
                return Analitycs_REWARD_TYPE.TICKETS;
			case CurrencyType.NOT_FOUND:
                return Analitycs_REWARD_TYPE.NOT_FOUND;
			default:
                return Analitycs_REWARD_TYPE.BLUE_PRINTS;
		}
	}

}

#endregion
