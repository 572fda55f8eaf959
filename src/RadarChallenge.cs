/*
 * Runs a radar challenge: the player drives through radar points in list order, and each pass
 * records a split time and the speed at that point. Completion is judged on the average of those
 * speeds. InitializeChallenge builds the GUI, shows only the first point and locks the car;
 * StartChallenge releases the car and starts the countdown. Static events subscribed in OnEnable
 * drive the rest. OnRadarPointPass advances through a working copy of the points, and
 * OnCronometerCountDownEnd closes a timed-out run with zero-speed entries for the points not
 * reached.
 */
using UnityEngine;
using System.Collections.Generic;

public class RadarChallenge : Challenge
{	
	public StuntReaderRadar stuntReader;
	public GameObject radarChallengeGUI;
	public GUI_ChallengeController			guiChallengeController;
	/// <summary>
	/// The list order is the route; the first entry is the first point to pass.
	/// </summary>
	public List<RadarPointRadarChallenge>	radarPoints;
	/// <summary>
	/// Working copy of the route: its head is always the active point, and passed points are
	/// removed from it.
	/// </summary>
	private List<RadarPointRadarChallenge> radarPointsAux;
	public RadarChallengeInfo				challengeInfo;
	public ScoreRadarChallengeInfo 			challengeScore;

	/// <summary>
	/// Its count is the divisor for the average speed of a finished run.
	/// </summary>
	private List<RadarPointRadarChallenge> passedRadarPoints = new List<RadarPointRadarChallenge>();

	/// <summary>
	/// Starts at -1 so the first pass makes it 0; the timeout filler names continue from it.
	/// </summary>
	private int lastRadarPointRegisterIndex = -1;
	/// <summary>
	/// Sum of the splits recorded so far; subtracting it makes each new split the time since the
	/// previous point.
	/// </summary>
	private float totalTimeRegistered = 0;
	private float totalSpeedRegistered = 0;
	
	void Start () 
	{	
		// Start and InitializeChallenge both fall back to a child CountDownTimer when none is
		// assigned.
		if(chronometer == null)
		chronometer = GetComponentInChildren<CountDownTimer>();
		Scene2GameLogic.instance.ChallengeModeEnter ();
	}

	void OnEnable()
	{
		 // The events are static, so every enabled RadarChallenge hears every point pass, hence
		 // the head check in OnRadarPointPass. Removing a new delegate in OnDisable works because
		 // delegate equality compares target and method.
		 RadarPointRadarChallenge.OnRadarPointPass +=  new RadarPointRadarChallenge.RadarPointRadarChallengeEnter(OnRadarPointPass);
		CountDownTimer.OnCronometerCountDownEnd += new CountDownEnd(OnCronometerCountDownEnd);
        OnEnableChallengue (this);
    }
	void OnDisable()
	{
		RadarPointRadarChallenge.OnRadarPointPass -= new RadarPointRadarChallenge.RadarPointRadarChallengeEnter(OnRadarPointPass);
		CountDownTimer.OnCronometerCountDownEnd -= new CountDownEnd(OnCronometerCountDownEnd);
	}
	
	public override void InitializeChallenge (ChallengeInfo ch_info)
	{
		challengeInfo = (RadarChallengeInfo)ch_info;
		// The GUI prefab is parented under the first UIRoot, with scale and position reset so it
		// sits at the root's origin.
		GameObject auxGui = Instantiate (radarChallengeGUI) as GameObject;
		auxGui.transform.parent = UIRoot.list [0].transform;
		auxGui.transform.localScale = Vector3.one;
		auxGui.transform.localPosition = Vector3.zero;
		guiChallengeController = auxGui.GetComponent<GUI_ChallengeController> ();
		
		if (guiChallengeController != null) {
			
			guiChallengeController.InitializeGui (challengeInfo);
			guiChallengeController.SetChallengeRadar (this);
		}
				
		// Working on a copy leaves radarPoints whole, which the timeout average still divides by.
		radarPointsAux = new List<RadarPointRadarChallenge> ();
		radarPointsAux.AddRange (radarPoints);
		foreach (var item in radarPointsAux) {
            item.HideRadarPoint ();
		}
        // At least one radar point is required. Only the head is shown, and the GUI arrow points
        // to it.
        radarPointsAux [0].ActivateRadarPoint ();
		guiChallengeController.guiChallengeRadar.SetNextWayPointForArrow (radarPointsAux [0].transform);

		if(chronometer == null)
		chronometer = GetComponentInChildren<CountDownTimer>();

		base.InitializeChallenge (challengeInfo);
		chronometer.Initialize(challengeInfo.configurationInfo.timeLimit, guiChallengeController);
		// The car stays locked with the e-brake and input disabled until StartChallenge calls
		// PrepareCarForChallenge.
		RepositionAndLockCar ();
	}
	
	public override void RetryChallenge (bool isFinished)
	{
		// Retry analytics are sent only for an unfinished run. They report the stored best average
		// speed and the required minimum.
		if (!isFinished)
			Singleton<ManagerAnalitycs>.instance.ChallengeEnd (
			Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID, 
			challengeInfo.challengeType,
			challengeInfo.challengeID, 
			Analitycs_CHALLENGE_EXIT_STATUS.RETRY, 
			challengeInfo.completed,
			challengeInfo.scoreInfo.averageSpeed,
			challengeInfo.configurationInfo.minimunAverageSpeed);

		base.RetryChallenge (isFinished);
	}
	
	public void StartChallenge ()
	{	
		if (stuntReader != null)
			stuntReader.StartChallenge ();
		if (chronometer != null) 
			chronometer.StartCountDown (challengeInfo.configurationInfo.timeLimit);
		PrepareCarForChallenge ();

        // Start analytics report the car, the challenge, the car requirement and each of the three
        // prize slots.
        Singleton<ManagerAnalitycs>.instance.ChallengeStart(Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID, challengeInfo.challengeType, challengeInfo.challengeID, Singleton<ManagerChallengeChronometer>.instance.GetCarRequirement(challengeInfo.playerPrefsKey),
                                                            ManagerAnalitycs.typeByCurrency(challengeInfo.slotsThimblerig.prize1.currencyType), challengeInfo.slotsThimblerig.prize1.id, challengeInfo.slotsThimblerig.prize1.amount,
                                                            ManagerAnalitycs.typeByCurrency(challengeInfo.slotsThimblerig.prize2.currencyType), challengeInfo.slotsThimblerig.prize2.id, challengeInfo.slotsThimblerig.prize2.amount,
                                                            ManagerAnalitycs.typeByCurrency(challengeInfo.slotsThimblerig.prize3.currencyType), challengeInfo.slotsThimblerig.prize3.id, challengeInfo.slotsThimblerig.prize3.amount);
    }
	
	void OnRadarPointPass (RadarPointRadarChallenge radarpoint)
	{       
		 
		// Only a pass of the head point counts; passing any other point is ignored.
		if (radarPointsAux [0].Equals (radarpoint)) {
            Singleton<GUIAudioController>.instance.PlayAudioClip (GUIAudioClip.positiveClic);
            lastRadarPointRegisterIndex++;
			
			radarPointsAux.Remove (radarpoint);
			passedRadarPoints.Add (radarpoint);
			
			radarpoint.HideRadarPoint ();
			
			RadarCheckpointValue auxCheckpointInfo = new RadarCheckpointValue();
			// The checkpoint is named after the point's configured order, not its position in the
			// list.
			auxCheckpointInfo.radarCheckpointname = "" + radarpoint.info.radarPointOrder;
			// For example, with a 60 s limit and 45 s remaining at the first pass, the split is 60
			// - 45 - 0 = 15. At 30 s remaining on the second pass, it is 60 - 30 - 15 = 15.
			auxCheckpointInfo.partialtime = challengeInfo.configurationInfo.timeLimit - chronometer.GetRemainingTime () - totalTimeRegistered;
			auxCheckpointInfo.speedMark = radarpoint.speedMark;
			
			challengeScore.checkpoints.Add(auxCheckpointInfo);
			
			totalTimeRegistered += auxCheckpointInfo.partialtime;
			totalSpeedRegistered += auxCheckpointInfo.speedMark;

			
			// List order and the finalRadar flag must agree: after the last element is removed, a
			// point without the flag would index an empty list.
			if (!radarpoint.info.finalRadar) {
                radarPointsAux[0].ActivateRadarPoint();
				guiChallengeController.guiChallengeRadar.SetNextWayPointForArrow (radarPointsAux [0].transform);
				
			} else {

				// This reads the stored flag before UpdateScore changes it, so the reward is
				// reduced only when the challenge had already been completed before this run.
				if (!challengeInfo.scoreInfo.completed) {
					Singleton<ManagerPlayerProgress>.instance.ReduceRewardForChallenge = false;
				} else {
					Singleton<ManagerPlayerProgress>.instance.ReduceRewardForChallenge = true;
				}

				chronometer.PauseCountDown ();
				// Total elapsed time for the whole run.
				challengeScore.time = challengeInfo.configurationInfo.timeLimit - chronometer.GetRemainingTime ();
				// For example, speeds of 20, 30 and 40 over three points average 30.
				challengeScore.averageSpeed = totalSpeedRegistered / passedRadarPoints.Count;
				// UpdateScore then keeps this run only if its average beats the stored best, and
				// saves only if the run completes.
				challengeScore.completed = challengeInfo.CheckComplete (challengeScore);
				
				challengeInfo.UpdateScore (challengeScore);
				if (challengeScore.completed) {
					guiChallengeController.guiChallengeRadar.ShowResultPanel (challengeScore, true);
				}else{
					guiChallengeController.guiChallengeRadar.ShowResultPanel (challengeScore, false);
				}
				OnCompleteChallenge (challengeScore.completed);
			}
			
			// The GUI row index is the checkpoint count, which is 1-based, and the row shows the
			// speed just recorded.
			guiChallengeController.guiChallengeRadar.InsertEntryTime (challengeScore.checkpoints.Count, auxCheckpointInfo.speedMark);
		}
		
	}

	public float CalculateAverageSpeed ()
	{
		
		// If no point has been passed, 0/0 in float arithmetic gives NaN.
		float avgSpeed = totalSpeedRegistered / passedRadarPoints.Count;
		
		return avgSpeed;
	}

	void OnCronometerCountDownEnd (CountDownTimer timer)
	{	
        // On timeout, the time is the full limit and the average is divided by all points, so
        // missed points count as zero. For example, passes at 30 and 50 on a four-point route give
        // 20. Nothing is stored through UpdateScore here.
        challengeScore.time = challengeInfo.configurationInfo.timeLimit;
        challengeScore.completed = false;
        challengeScore.averageSpeed = totalSpeedRegistered / radarPoints.Count;

        FillUpUncompletedCheckpoints();
        HideAllRadarPoints();

        guiChallengeController.guiChallengeRadar.ShowResultPanel(challengeScore, false);
    }
	
	public void HideAllRadarPoints ()
	{
		foreach (var item in radarPointsAux) {
			item.HideRadarPoint ();
		}
	}
	
	private void FillUpUncompletedCheckpoints ()
	{
		// The remaining count is captured before the loop, and names continue from the last index
		// plus one. For example, after two passes the index is 1, so three missed points are named
		// "3", "4" and "5".
		int length = radarPointsAux.Count;
		for (int i=0; i<length; i++) {
			lastRadarPointRegisterIndex++;
			RadarCheckpointValue auxCheckpointInfo = new RadarCheckpointValue ();
			auxCheckpointInfo.radarCheckpointname = "" + (lastRadarPointRegisterIndex + 1);
			auxCheckpointInfo.speedMark = 0;
			challengeScore.checkpoints.Add (auxCheckpointInfo);		
		}
		
	}
	
	public override void ExitChallenge (bool mustSendQuitAnalitics)
	{
		// Exiting stops the stunt reader, returns to free mode and moves the car to the exit
		// point. Quit analytics are sent only when requested.
		stuntReader.StopChallenge ();
		Scene2GameLogic.instance.FreeModeEnter ();
		
		RepositionCarOnExitPoint ();
        if(mustSendQuitAnalitics)
            Singleton<ManagerAnalitycs>.instance.ChallengeEnd (
            Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID, 
            challengeInfo.challengeType,
            challengeInfo.challengeID, 
            Analitycs_CHALLENGE_EXIT_STATUS.QUIT, 
            challengeInfo.completed,
            challengeInfo.scoreInfo.averageSpeed,
            challengeInfo.configurationInfo.minimunAverageSpeed);

        base.ExitChallenge (mustSendQuitAnalitics);
	}

	public override void ExitChallengeToGarage ()
    {
		stuntReader.StopChallenge ();
		Scene2GameLogic.instance.FreeModeEnter ();

        // Unlike ExitChallenge, leaving for the garage always sends quit analytics.
        Singleton<ManagerAnalitycs>.instance.ChallengeEnd(
            Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID, 
            challengeInfo.challengeType,
            challengeInfo.challengeID, 
            Analitycs_CHALLENGE_EXIT_STATUS.QUIT, 
            challengeInfo.completed,
            challengeInfo.scoreInfo.averageSpeed,
            challengeInfo.configurationInfo.minimunAverageSpeed);

        base.ExitChallengeToGarage ();
	}
	public override void RepositionAndLockCar(){
		// Full e-brake input plus disabled mobile input hold the car still; PrepareCarForChallenge
		// undoes both.
		Singleton<ManagerCarLoader>.instance.selectedCarStatus.vehicleParentReference.ebrakeInput = 1f;
		Singleton<ManagerCarLoader>.instance.selectedCarTransform.gameObject.GetComponent<MobileInputGet>().enabled = false;
		base.RepositionAndLockCar ();
	}
	
	public override void RepositionCarOnExitPoint(){
		
		base.RepositionCarOnExitPoint ();
	}	
	
	public override void PrepareCarForChallenge ()
	{
		Singleton<ManagerCarLoader>.instance.selectedCarStatus.vehicleParentReference.SetEbrake (0);
		Singleton<ManagerCarLoader>.instance.selectedCarTransform.gameObject.GetComponent<MobileInputGet>().enabled = true;
		base.PrepareCarForChallenge ();
	}
	
}
