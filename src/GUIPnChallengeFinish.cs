/*
 * Fills the end-of-challenge panel for four kinds of challenge: gymkhana, search, radar and
 * sprint. Each result overload reads the running challenge from ChallengeEntryPointController. It
 * writes the player's result, best result, target, icon and localized name into the shared labels,
 * and sends ChallengeEnd to ManagerAnalitycs with SUCESS or FAIL. Radar and sprint rows are cloned
 * from prefabs into grids. While enabled, the panel keeps the game paused, swaps the pause and
 * back actions for a handler that does nothing, and keeps the retry widgets in step with the
 * ticket balance.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Results panel for a finished challenge. Each challenge type has a Completed and a Failed
/// overload that fill the shared labels, show that type's detail widgets and log the end once to
/// analytics (a win also reports its score to the leaderboard), so each overload should be called
/// once per panel showing.
/// </summary>
public class GUIPnChallengeFinish : MonoBehaviour {
	/// <summary>
	/// Target of ExitChallenge(false) after the exit delay and of RetryChallenge(true) once a retry
	/// is bought.
	/// </summary>
	public Gui_Challenge guiChallenge;
	/// <summary>
	/// Its guiControllerGame receives the pause and back handlers in OnEnable.
	/// </summary>
	public GUI_ChallengeController guiChallengeController;
	/// <summary>
	/// Set per panel; OnEnable plays the win clip when true and the lose clip when false.
	/// </summary>
	public bool isPnWin;
	public UILabel lbScore;
	/// <summary>
	/// Toggled by UpdateRetryStatus: wdRetryOn when the ticket balance is above 0, wdRetryOff when
	/// it is below 1. A balance of 0 shows only Off; a balance of 2 shows only On.
	/// </summary>
	public UIWidget	wdRetryOn;
	public UIWidget wdRetryOff;
	/// <summary>
	/// Shows the best result, formatted the same way as lbScore for each challenge kind.
	/// </summary>
	public UILabel lbMaxScore;
	public UILabel lbTargetScore;
	/// <summary>
	/// A label, not a sprite: its text is set to the icon string GUIUtils returns for the challenge
	/// type.
	/// </summary>
	public UILabel icChallenge;
	/// <summary>
	/// Caption over lbMaxScore. Every overload except the gymkhana Completed one overwrites it, so
	/// that one keeps whatever text the label already holds.
	/// </summary>
	public UILabel lbMaxScoreTitle;
	public UILabel lbChallengeName;
	
	[Header("wdRadarScores")]
	public UIGrid wdScoreGridRadar;
	/// <summary>
	/// Prefab cloned once per radar checkpoint; it must carry GUIWdRadarPartialScores.
	/// </summary>
	public GameObject partialSpeedEntry;
	
	[Header("wdSprintScores")]
	public UIGrid wdScoreGridSprint;
	/// <summary>
	/// Prefab cloned once per sprint checkpoint; it must carry GUIWdSprintTrack.
	/// </summary>
	public GameObject partialTimeEntry;
	
	[Header("wdCrashablesScores")]
	public UIWidget wdSearchScores;
	public UILabel lbTargets;
	public UILabel lbTraps;
	
	[Header("wdGymkanaScores")]
	public UIWidget wdGymkanaScores;			
	/// <summary>
	/// Each skill widget must carry GUIWdGymkhanaPartialResult, which receives that skill's score.
	/// </summary>
	public UIWidget wdSpeed;					
	public UIWidget wdDrift;					
	public UIWidget wdJump;						
	public UIWidget wdScratch;					
	public UIWidget wdDestruction;				
	public UIWidget wdSpin;

	public void SetValuesForChallengeCompleted(ScoreGymkhanaChallengeInfo newscore, ScoreGymkhanaChallengeInfo bestScore) {

		// The gymkhana container is switched on before its skill widgets are filled.
		NGUITools.SetActive(wdGymkanaScores.gameObject, true);
		
		wdSpeed.GetComponent<GUIWdGymkhanaPartialResult>().SetSkillValue(newscore.speedScore);
		wdDrift.GetComponent<GUIWdGymkhanaPartialResult>().SetSkillValue(newscore.driftScore);
		wdJump.GetComponent<GUIWdGymkhanaPartialResult>().SetSkillValue(newscore.jumpScore);
		wdScratch.GetComponent<GUIWdGymkhanaPartialResult>().SetSkillValue(newscore.scratchScore);
		wdDestruction.GetComponent<GUIWdGymkhanaPartialResult>().SetSkillValue(newscore.destroyScore);
		wdSpin.GetComponent<GUIWdGymkhanaPartialResult>().SetSkillValue(newscore.barrelRollScore);
		// Skills scoring zero or less are hidden after their value is set. For example, driftScore
		// 0 leaves wdDrift inactive while speedScore 120 keeps wdSpeed shown.
		if (newscore.speedScore <= 0f) wdSpeed.gameObject.SetActive(false);
		if (newscore.driftScore <= 0f) wdDrift.gameObject.SetActive(false);
		if (newscore.jumpScore <= 0f) wdJump.gameObject.SetActive(false);
		if (newscore.scratchScore <= 0f) wdScratch.gameObject.SetActive(false);
		if (newscore.destroyScore <= 0f) wdDestruction.gameObject.SetActive(false);
		if (newscore.barrelRollScore <= 0f) wdSpin.gameObject.SetActive(false);
				
		// The cast fails unless the running challenge is a gymkhana, so the overload called must
		// match the current challenge's type.
		GymkhanaChallengeInfo cinfo = (GymkhanaChallengeInfo)ChallengeEntryPointController.instance.challengeInfo;
		
		// N0 adds group separators and rounds to no decimals in GUIUtils' culture. For example,
		// 12345.6 shows as 12,346 where that culture groups with commas.
		lbScore.text = newscore.totalPoints.ToString("N0",Singleton<GUIUtils>.instance.ci);
		lbMaxScore.text = bestScore.totalPoints.ToString("N0",Singleton<GUIUtils>.instance.ci);
		icChallenge.text = Singleton<GUIUtils>.instance.GetChallengeIconFromChallengeType(ChallengeType.Gymkhana);
		
		// The name is two localization keys joined as "<type name> - <aux name>".
		lbChallengeName.text = Localization.Get(Singleton<GUIUtils>.instance.GetChallengeKeyFromChallengeType(ChallengeType.Gymkhana)) + 
			" - " + Localization.Get(cinfo.challengeAuxName);
		
		lbTargetScore.text = cinfo.configurationInfo.minimunPoints.ToString("N0", Singleton<GUIUtils>.instance.ci);

		// Analytics gets the car ID, the score stored on cinfo.scoreInfo (not newscore), whether
		// cinfo is marked completed, and the minimum points.
		Singleton<ManagerAnalitycs>.instance.ChallengeEnd(
			Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID,
			cinfo.challengeType,
			cinfo.challengeID,
			Analitycs_CHALLENGE_EXIT_STATUS.SUCESS,
			cinfo.completed,
			cinfo.scoreInfo.totalPoints,
			cinfo.configurationInfo.minimunPoints
		);
		// Only the Completed overloads reach ReportScore.
		ReportScore(cinfo, newscore.totalPoints);
	}

	/// <summary>
	/// Same steps as the gymkhana Completed overload, but it also sets the best-score caption, logs
	/// FAIL and reports nothing to the leaderboard.
	/// </summary>
	public void SetValuesForChallengeFailed(ScoreGymkhanaChallengeInfo newscore, ScoreGymkhanaChallengeInfo bestScore) {

		NGUITools.SetActive(wdGymkanaScores.gameObject, true);
		
		wdSpeed.GetComponent<GUIWdGymkhanaPartialResult>().SetSkillValue(newscore.speedScore);
		wdDrift.GetComponent<GUIWdGymkhanaPartialResult>().SetSkillValue(newscore.driftScore);
		wdJump.GetComponent<GUIWdGymkhanaPartialResult>().SetSkillValue(newscore.jumpScore);
		wdScratch.GetComponent<GUIWdGymkhanaPartialResult>().SetSkillValue(newscore.scratchScore);
		wdDestruction.GetComponent<GUIWdGymkhanaPartialResult>().SetSkillValue(newscore.destroyScore);
		wdSpin.GetComponent<GUIWdGymkhanaPartialResult>().SetSkillValue(newscore.barrelRollScore);
		if (newscore.speedScore <= 0f) wdSpeed.gameObject.SetActive(false);
		if (newscore.driftScore <= 0f) wdDrift.gameObject.SetActive(false);
		if (newscore.jumpScore <= 0f) wdJump.gameObject.SetActive(false);
		if (newscore.scratchScore <= 0f) wdScratch.gameObject.SetActive(false);
		if (newscore.destroyScore <= 0f) wdDestruction.gameObject.SetActive(false);
		if (newscore.barrelRollScore <= 0f) wdSpin.gameObject.SetActive(false);
		
		GymkhanaChallengeInfo cinfo = (GymkhanaChallengeInfo)ChallengeEntryPointController.instance.challengeInfo;
		
		lbScore.text = newscore.totalPoints.ToString("N0",Singleton<GUIUtils>.instance.ci);
		lbMaxScore.text = bestScore.totalPoints.ToString("N0",Singleton<GUIUtils>.instance.ci);
		lbMaxScoreTitle.text = Localization.Get("events_score_best");
		icChallenge.text = Singleton<GUIUtils>.instance.GetChallengeIconFromChallengeType(ChallengeType.Gymkhana);
		
		lbChallengeName.text = Localization.Get(Singleton<GUIUtils>.instance.GetChallengeKeyFromChallengeType(ChallengeType.Gymkhana)) + 
			" - " + Localization.Get(cinfo.challengeAuxName);
		
		lbTargetScore.text = cinfo.configurationInfo.minimunPoints.ToString("N0", Singleton<GUIUtils>.instance.ci);

		Singleton<ManagerAnalitycs>.instance.ChallengeEnd(
			Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID,
			cinfo.challengeType,
			cinfo.challengeID,
			Analitycs_CHALLENGE_EXIT_STATUS.FAIL,
			cinfo.completed,
			cinfo.scoreInfo.totalPoints,
			cinfo.configurationInfo.minimunPoints
		);
	}
	
	/* SEARCH */
	public void SetValuesForChallengeCompleted(ScoreSearchChallengeInfo newscore, ScoreSearchChallengeInfo bestScore) {
		
		SearchChallengeInfo cinfo = (SearchChallengeInfo)ChallengeEntryPointController.instance.challengeInfo;
		
		NGUITools.SetActive(wdSearchScores.gameObject, true);
		
		// Hit counts use plain ToString, with no culture grouping.
		lbTargets.text = newscore.positiveHits.ToString();
		lbTraps.text = newscore.negativeHits.ToString();
		
		lbScore.text = newscore.points.ToString("N0",Singleton<GUIUtils>.instance.ci);
		lbMaxScore.text = bestScore.points.ToString("N0",Singleton<GUIUtils>.instance.ci);
		lbMaxScoreTitle.text = Localization.Get("events_score_best");
		icChallenge.text = Singleton<GUIUtils>.instance.GetChallengeIconFromChallengeType(ChallengeType.Search);
		
		lbChallengeName.text = Localization.Get(Singleton<GUIUtils>.instance.GetChallengeKeyFromChallengeType(ChallengeType.Search)) + 
			" - " + Localization.Get(cinfo.challengeAuxName);
		
		lbTargetScore.text = cinfo.configurationInfo.minimunPoints.ToString("N0", Singleton<GUIUtils>.instance.ci);

		Singleton<ManagerAnalitycs>.instance.ChallengeEnd(
			Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID,
			cinfo.challengeType,
			cinfo.challengeID,
			Analitycs_CHALLENGE_EXIT_STATUS.SUCESS,
			cinfo.completed,
			cinfo.scoreInfo.points,
			cinfo.configurationInfo.minimunPoints
		);
		// The search score goes to the leaderboard as its raw points.
		ReportScore(cinfo, newscore.points);
	}

	/// <summary>
	/// Mirrors the search Completed overload but logs FAIL and skips ReportScore.
	/// </summary>
	public void SetValuesForChallengeFailed(ScoreSearchChallengeInfo newscore, ScoreSearchChallengeInfo bestScore) {
		
		SearchChallengeInfo cinfo = (SearchChallengeInfo)ChallengeEntryPointController.instance.challengeInfo;
		
		NGUITools.SetActive(wdSearchScores.gameObject, true);
		
		lbTargets.text = newscore.positiveHits.ToString();
		lbTraps.text = newscore.negativeHits.ToString();
		
		lbScore.text = newscore.points.ToString("N0",Singleton<GUIUtils>.instance.ci);
		lbMaxScore.text = bestScore.points.ToString("N0",Singleton<GUIUtils>.instance.ci);
		lbMaxScoreTitle.text = Localization.Get("events_score_best");
		icChallenge.text = Singleton<GUIUtils>.instance.GetChallengeIconFromChallengeType(ChallengeType.Search);
		
		lbChallengeName.text = Localization.Get(Singleton<GUIUtils>.instance.GetChallengeKeyFromChallengeType(ChallengeType.Search)) + 
			" - " + Localization.Get(cinfo.challengeAuxName);
		
		lbTargetScore.text = cinfo.configurationInfo.minimunPoints.ToString("N0",Singleton<GUIUtils>.instance.ci);
		
		Singleton<ManagerAnalitycs>.instance.ChallengeEnd(
			Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID,
			cinfo.challengeType,
			cinfo.challengeID,
			Analitycs_CHALLENGE_EXIT_STATUS.FAIL,
			cinfo.completed,
			cinfo.scoreInfo.points,
			cinfo.configurationInfo.minimunPoints
		);
	}

	/* RADAR */
	public void SetValuesForChallengeCompleted(ScoreRadarChallengeInfo newscore, ScoreRadarChallengeInfo bestScore) {
		
		RadarChallengeInfo cinfo = (RadarChallengeInfo)ChallengeEntryPointController.instance.challengeInfo;
		
		// Adds one row per checkpoint in list order. An empty checkpoint list leaves the grid
		// empty, and Reposition still runs.
		foreach(RadarCheckpointValue checkpoint in newscore.checkpoints) {
			InsertRadarEntry(checkpoint.radarCheckpointname, checkpoint.speedMark);
		}
		wdScoreGridRadar.Reposition();
		
		// Converter.MSToCurrentUnits returns the display text used directly here.
		lbScore.text = Converter.MSToCurrentUnits(newscore.averageSpeed);
		lbMaxScore.text = Converter.MSToCurrentUnits(bestScore.averageSpeed);
		lbMaxScoreTitle.text = Localization.Get("events_best_time");
		icChallenge.text = Singleton<GUIUtils>.instance.GetChallengeIconFromChallengeType(ChallengeType.Radar);
		
		lbChallengeName.text = Localization.Get(Singleton<GUIUtils>.instance.GetChallengeKeyFromChallengeType(ChallengeType.Radar)) + 
			" - " + Localization.Get(cinfo.challengeAuxName);
		
		// The target shown is the configured minimum average speed, converted the same way.
		lbTargetScore.text = (Converter.MSToCurrentUnits (cinfo.configurationInfo.minimunAverageSpeed)).ToString();

		Singleton<ManagerAnalitycs>.instance.ChallengeEnd(
			Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID,
			cinfo.challengeType,
			cinfo.challengeID,
			Analitycs_CHALLENGE_EXIT_STATUS.SUCESS,
			cinfo.completed,
			cinfo.scoreInfo.averageSpeed,
			cinfo.configurationInfo.minimunAverageSpeed
		);
		// ReportScore casts to long, so a fraction is dropped: an averageSpeed of 27.8 is reported
		// as 27.
		ReportScore(cinfo, newscore.averageSpeed);
	}
	
	/// <summary>
	/// Mirrors the radar Completed overload but logs FAIL and skips ReportScore.
	/// </summary>
	public void SetValuesForChallengeFailed(ScoreRadarChallengeInfo newscore, ScoreRadarChallengeInfo bestScore) {
		
		RadarChallengeInfo cinfo = (RadarChallengeInfo)ChallengeEntryPointController.instance.challengeInfo;

		foreach(RadarCheckpointValue checkpoint in newscore.checkpoints) {
			InsertRadarEntry(checkpoint.radarCheckpointname, checkpoint.speedMark);
		}
		wdScoreGridRadar.Reposition();
		
		lbScore.text = Converter.MSToCurrentUnits(newscore.averageSpeed);
		lbMaxScore.text = Converter.MSToCurrentUnits(bestScore.averageSpeed);
		lbMaxScoreTitle.text = Localization.Get("events_best_time");
		icChallenge.text = Singleton<GUIUtils>.instance.GetChallengeIconFromChallengeType(ChallengeType.Radar);
		
		lbChallengeName.text = Localization.Get(Singleton<GUIUtils>.instance.GetChallengeKeyFromChallengeType(ChallengeType.Radar)) + 
			" - " + Localization.Get(cinfo.challengeAuxName);
		
		lbTargetScore.text = (Converter.MSToCurrentUnits (cinfo.configurationInfo.minimunAverageSpeed)).ToString();

		Singleton<ManagerAnalitycs>.instance.ChallengeEnd(
			Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID,
			cinfo.challengeType,
			cinfo.challengeID,
			Analitycs_CHALLENGE_EXIT_STATUS.FAIL,
			cinfo.completed,
			cinfo.scoreInfo.averageSpeed,
			cinfo.configurationInfo.minimunAverageSpeed
		);
	}

	/// <summary>
	/// Clones partialSpeedEntry under the radar grid and fills it with one checkpoint's name and
	/// speed.
	/// </summary>
	public void InsertRadarEntry(string checkpointName, float speed) {
		GameObject entry = (GameObject)Instantiate(partialSpeedEntry);
		// Setting the parent keeps the clone's world transform, so its local position and scale
		// are reset afterwards to give the grid a zero-offset, unit-scale child to lay out.
		entry.transform.parent = wdScoreGridRadar.transform;
		entry.transform.localPosition = Vector3.zero;
		entry.transform.localScale = Vector3.one;
		entry.GetComponent<GUIWdRadarPartialScores>().UpdateSpeedLabel(checkpointName, speed);
		// The grid is re-laid out on every insert, and once more by the caller after the loop.
		wdScoreGridRadar.Reposition();
	}
	
	/* SPRINT */
	public void SetValuesForChallengeCompleted(ScoreSprintChallengeInfo newscore, ScoreSprintChallengeInfo bestScore) {
		
		SprintChallengeInfo cinfo = (SprintChallengeInfo)ChallengeEntryPointController.instance.challengeInfo;

		// The sprint grid gets one row per checkpoint, holding that checkpoint's partial time.
		foreach(CheckpointValue checkpoint in newscore.checkpoints) {
			InsertSprintEntry(checkpoint.checkpointname, checkpoint.partialtime);
		}
		wdScoreGridSprint.Reposition();
		
		// Times go through Converter.SecondsToRaceTime for both the run and the best result.
		lbScore.text = Converter.SecondsToRaceTime(newscore.time);
		lbMaxScore.text = Converter.SecondsToRaceTime(bestScore.time);
		lbMaxScoreTitle.text = Localization.Get("events_best_time");
		icChallenge.text = Singleton<GUIUtils>.instance.GetChallengeIconFromChallengeType(ChallengeType.Sprint);
		
		lbChallengeName.text = Localization.Get(Singleton<GUIUtils>.instance.GetChallengeKeyFromChallengeType(ChallengeType.Sprint)) + 
			" - " + Localization.Get(cinfo.challengeAuxName);
		
		// The target column shows the configured time limit.
		lbTargetScore.text = (Converter.SecondsToRaceTime (cinfo.configurationInfo.timeLimit)).ToString();
		
		Singleton<ManagerAnalitycs>.instance.ChallengeEnd(
			Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID,
			cinfo.challengeType,
			cinfo.challengeID,
			Analitycs_CHALLENGE_EXIT_STATUS.SUCESS,
			cinfo.completed,
			cinfo.scoreInfo.time,
			cinfo.configurationInfo.timeLimit
		);
		// Sprint points are scaled by 1000 before the cast to long: 12 points are reported as
		// 12000.
		ReportScore(cinfo, newscore.points * 1000);
	}
	
	/// <summary>
	/// Mirrors the sprint Completed overload but logs FAIL and skips ReportScore.
	/// </summary>
	public void SetValuesForChallengeFailed(ScoreSprintChallengeInfo newscore, ScoreSprintChallengeInfo bestScore) {
		
		SprintChallengeInfo cinfo = (SprintChallengeInfo)ChallengeEntryPointController.instance.challengeInfo;

		foreach(CheckpointValue checkpoint in newscore.checkpoints) {
			InsertSprintEntry(checkpoint.checkpointname, checkpoint.partialtime);
		}
		wdScoreGridSprint.Reposition();
		
		lbScore.text = Converter.SecondsToRaceTime(newscore.time);
		lbMaxScore.text = Converter.SecondsToRaceTime(bestScore.time);
		lbMaxScoreTitle.text = Localization.Get("events_best_time");
		icChallenge.text = Singleton<GUIUtils>.instance.GetChallengeIconFromChallengeType(ChallengeType.Sprint);
		
		lbChallengeName.text = Localization.Get(Singleton<GUIUtils>.instance.GetChallengeKeyFromChallengeType(ChallengeType.Sprint)) + 
			" - " + Localization.Get(cinfo.challengeAuxName);
		
		lbTargetScore.text = (Converter.SecondsToRaceTime (cinfo.configurationInfo.timeLimit)).ToString();
		
		Singleton<ManagerAnalitycs>.instance.ChallengeEnd(
			Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID,
			cinfo.challengeType,
			cinfo.challengeID,
			Analitycs_CHALLENGE_EXIT_STATUS.FAIL,
			cinfo.completed,
			cinfo.scoreInfo.time,
			cinfo.configurationInfo.timeLimit
		);
	}
	
	/// <summary>
	/// The speed parameter carries the checkpoint's partial time, which is passed on to
	/// GUIWdSprintTrack.UpdateSpeedLabel.
	/// </summary>
	public void InsertSprintEntry(string checkpointName, float speed) {
		GameObject entry = (GameObject)Instantiate(partialTimeEntry);
		entry.transform.parent = wdScoreGridSprint.transform;
		entry.transform.localPosition = Vector3.zero;
		entry.transform.localScale = Vector3.one;
		entry.GetComponent<GUIWdSprintTrack>().UpdateSpeedLabel(checkpointName, speed);
		wdScoreGridSprint.Reposition();
	}
	
	/// <summary>
	/// Sends a won run's score, as the challenge ranks it, to its leaderboard (a sprint's seconds left
	/// in milliseconds); only challenges with leaderboards have an id there.
	/// </summary>
	void ReportScore(ChallengeInfo cinfo, float score){
		if (cinfo.leaderboards){
			// Nothing is reported when cinfo.leaderboards is false.
			Singleton<ManagerSocial>.instance.ReportScrore((long)score, UtilChallenge.GetLeaderBoardID(cinfo));
		}
	}

	public void ExitChallenge(){
		// The loading panel and the isFakeLoading flag are set before the delay, so they are
		// already up when ExitChallenge runs.
		NGUITools.SetActive(Scene2GameLogic.instance.pnLoadingExitChallenge.gameObject,true);
		Scene2GameLogic.instance.isFakeLoading = true;		
		StartCoroutine(ExitCoroutine());
	}
	
	IEnumerator ExitCoroutine(){
		// WaitForSecondsRealtime uses unscaled time, so the delay still ends if Time.timeScale is
		// zero while the game is paused.
		yield return new WaitForSecondsRealtime(0.1f);
		
		guiChallenge.ExitChallenge(false);
	}

	public void Retry(){
		// The price is the ticket count from challengeDAO; _Retry is handed to ManagerBilling.Buy
		// as the action to run for the purchase.
		Singleton<ManagerBilling>.instance.Buy(_Retry,new Price(Singleton<EconomyManager>.instance.challengeDAO.GetTicketsSpendByChallenge(),CurrencyType.TICKET_CURRENCY));
	}
	
	void _Retry(){
		guiChallenge.RetryChallenge(true);
	}

	void OnEnable(){
		
		// Each enable pauses the game through Scene2GameLogic.
		Scene2GameLogic.instance.Pause();

		// Subscribed here and unsubscribed in OnDisable, so the event holds no reference to this
		// panel while it is hidden.
		BillingEvents.OnCurrencyBalanceChanged += UpdateRetryStatus;
		// Both the pause and the back handlers are pointed at DisableBackButtonActtion, so neither
		// does anything while this panel is up.
		guiChallengeController.guiControllerGame.SetPauseFunction(DisableBackButtonActtion);
		guiChallengeController.guiControllerGame.SetBackPauseFunction(DisableBackButtonActtion);
		// Refreshes the retry widgets once on showing, since no balance event may arrive.
		UpdateRetryStatus(CurrencyType.TICKET_CURRENCY);

		if (!isPnWin){
			Singleton<GUIAudioController>.instance.PlayAudioClip(GUIAudioClip.challengeLose);
		} else {
			Singleton<GUIAudioController>.instance.PlayAudioClip(GUIAudioClip.challengeWin);
		}
	}
	
	void OnDisable(){
		
		BillingEvents.OnCurrencyBalanceChanged -= UpdateRetryStatus;
	}
	
	void UpdateRetryStatus(CurrencyType currency){

		// Events for other currencies are ignored.
		if (currency == CurrencyType.TICKET_CURRENCY){
			NGUITools.SetActive(wdRetryOff.gameObject,(Singleton<ManagerBilling>.instance.GetBalance (CurrencyType.TICKET_CURRENCY) < 1));
			NGUITools.SetActive(wdRetryOn.gameObject,(Singleton<ManagerBilling>.instance.GetBalance (CurrencyType.TICKET_CURRENCY) > 0));
		}
	}

	/// <summary>
	/// Does nothing; it serves as the pause and back handler installed in OnEnable.
	/// </summary>
	void DisableBackButtonActtion(){

	}
}
