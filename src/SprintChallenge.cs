/*
 * Runs the sprint challenge, a timed run through an ordered list of waypoints. InitializeChallenge
 * builds the GUI and shows only the first waypoint. Each waypoint pass event is handled only for
 * the waypoint at the head of wayPoints; it is moved to passedWayPoints and its split time is
 * recorded. Passing the final waypoint pauses the timer and completes the challenge. If the
 * countdown ends first, every waypoint not yet passed gets a placeholder entry.
 */
using System.Collections.Generic;
using UnityEngine;
using Chronometer;

public class SprintChallenge : Challenge {
	
	public StuntReaderSprint stuntReader;		//Referencia al componente que lee las volteretas
	public GameObject sprintChallengeGUI;		//GameObject que contiene el prefab con la GUI de los retos
	public GUI_ChallengeController guiChallengeController;
    /// <summary>
    /// Waypoints still to pass, in order. Index 0 is always the next one expected, and entries are
    /// removed as they are passed.
    /// </summary>
    public List<WayPointSprintChallenge> wayPoints;

    public SprintChallengeInfo challengeInfo;
    public ScoreSprintChallengeInfo challengeScore;

    /// <summary>
    /// Sum of the split times recorded so far, subtracted from the elapsed time to get the next
    /// split.
    /// </summary>
    private float totalTimeRegistered;
    private List<WayPointSprintChallenge> passedWayPoints = new List<WayPointSprintChallenge>();
    /// <summary>
    /// Counts every checkpoint entry written, whether passed or filled in, starting from -1 so the
    /// first entry is 0.
    /// </summary>
    private int lastWayPointRegisterIndex = -1;

    private void Start()
    {
		if(chronometer == null)
		{
			chronometer = GetComponentInChildren<CountDownTimer>();
		}

        Scene2GameLogic.instance.ChallengeModeEnter();
    }
	
	
	private void OnEnable () 
	{
		WayPointSprintChallenge.OnWayPointPass += OnWayPointPass;
		CountDownTimer.OnCronometerCountDownEnd += OnCronometerCountDownEnd;
        OnEnableChallengue (this);
    }
	private void OnDisable()
	{
		WayPointSprintChallenge.OnWayPointPass -= OnWayPointPass;
		CountDownTimer.OnCronometerCountDownEnd -= OnCronometerCountDownEnd;
	}

	public override void InitializeChallenge(ChallengeInfo ch_info)
	{
		this.challengeInfo = (SprintChallengeInfo) ch_info;

        GameObject temp = GameObject.Instantiate(sprintChallengeGUI);
        temp.transform.parent = UIRoot.list[0].transform;
        temp.transform.localScale = Vector3.one;
        temp.transform.localPosition = Vector3.zero;

        guiChallengeController = temp.GetComponent<GUI_ChallengeController>();

        if (guiChallengeController != null)
        {
            guiChallengeController.InitializeGui(challengeInfo);
            guiChallengeController.SetChallengeSprint(this);
        }

        //Oculto todos los waypoints
        foreach (WayPointSprintChallenge waypoint in wayPoints)
        {
            waypoint.HideWayPoint();
        }
        //Activo el primer waypoint
        wayPoints[0].ActivateWayPoint();
        //doy la referencia del primer waypoint a la guichallengecontroller
        guiChallengeController.guiChallengeSprint.SetNextWayPointForArrow(wayPoints[0].transform);

        if (chronometer == null)
        {
            chronometer = GetComponentInChildren<CountDownTimer>();
        }
        
        base.InitializeChallenge(challengeInfo);

        chronometer.Initialize(challengeInfo.configurationInfo.timeLimit, guiChallengeController);
        RepositionAndLockCar();
    }

	public override void RetryChallenge(bool isFinished){
		
		if(!isFinished){
			// Sprint analytics report the recorded time and the time limit, where search reports
			// points.
			Singleton<ManagerAnalitycs>.instance.ChallengeEnd(
				Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID,
				this.challengeInfo.challengeType,
				this.challengeInfo.challengeID,
				Analitycs_CHALLENGE_EXIT_STATUS.RETRY,
				challengeInfo.completed,
				challengeInfo.scoreInfo.time,
				challengeInfo.configurationInfo.timeLimit);
		}

		base.RetryChallenge(isFinished);
	}
    
    public void HideAllWayPoints()
    {
        foreach (WayPointSprintChallenge waypoint in wayPoints)
        {
            waypoint.HideWayPoint();
        }
    }
	public void StartChallenge()
	{
        if (stuntReader != null)
        {
            stuntReader.StartChallenge();
        }

        if (chronometer != null)
        {
            chronometer.StartCountDown(challengeInfo.configurationInfo.timeLimit);
        }

        PrepareCarForChallenge();
		Singleton<ManagerAnalitycs>.instance.ChallengeStart(
			Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID,
			this.challengeInfo.challengeType,
			this.challengeInfo.challengeID,
			Singleton<ManagerChallengeChronometer>.instance.GetCarRequirement(challengeInfo.playerPrefsKey),
			ManagerAnalitycs.typeByCurrency(challengeInfo.slotsThimblerig.prize1.currencyType),
			challengeInfo.slotsThimblerig.prize1.id,
			challengeInfo.slotsThimblerig.prize1.amount,
			ManagerAnalitycs.typeByCurrency(challengeInfo.slotsThimblerig.prize2.currencyType),
			challengeInfo.slotsThimblerig.prize2.id,
			challengeInfo.slotsThimblerig.prize2.amount,
			ManagerAnalitycs.typeByCurrency(challengeInfo.slotsThimblerig.prize3.currencyType),
			challengeInfo.slotsThimblerig.prize3.id,
			challengeInfo.slotsThimblerig.prize3.amount);
    }
	
	private void OnWayPointPass(WayPointSprintChallenge waypoint)
	{
		// The waypoint event is static and fires for every waypoint. Only the head of the list is
		// accepted, so passing waypoints out of order has no effect.
		if(wayPoints[0].Equals(waypoint))
		{//El waypoint que recibe el evento es el siguiente que debe pasar
            Singleton<GUIAudioController>.instance.PlayAudioClip(GUIAudioClip.positiveClic);
            lastWayPointRegisterIndex++;
            wayPoints.Remove(waypoint);
            passedWayPoints.Add(waypoint);
			waypoint.HideWayPoint ();

            CheckpointValue newCheckpoint = new CheckpointValue();
            newCheckpoint.checkpointname = "" + waypoint.info.wayPointOrder;
            // The split is the elapsed time minus earlier splits. With a limit of 60: remaining 45
            // gives a split of 15; then remaining 38 gives 60 - 38 - 15 = 7.
            newCheckpoint.partialtime = challengeInfo.configurationInfo.timeLimit - chronometer.GetRemainingTime() - totalTimeRegistered;
            challengeScore.checkpoints.Add(newCheckpoint);
            totalTimeRegistered += newCheckpoint.partialtime;

            // After the Remove call, wayPoints[0] is the next waypoint. The last listed waypoint
            // needs finalWaypoint set, or this index fails on an empty list.
            if (!waypoint.info.finalWaypoint)
            {
                //Activo el waypoint que es seguido y lo doy a el arrow
                wayPoints[0].ActivateWayPoint();
                guiChallengeController.guiChallengeSprint.SetNextWayPointForArrow(wayPoints[0].transform);
                
            }
            else
            {
                if (!challengeInfo.scoreInfo.completed)
                {
                    Singleton<ManagerPlayerProgress>.instance.ReduceRewardForChallenge = false;
                }
                else
                {
                    Singleton<ManagerPlayerProgress>.instance.ReduceRewardForChallenge = true;
                }

                //El jugador pasó el ultimo waypoint y por lo tanto completó el reto
                chronometer.PauseCountDown();
                // Time is the elapsed time and points are the time left. With a limit of 60 and 20
                // seconds left, time is 40 and points are 20.
                challengeScore.time = challengeInfo.configurationInfo.timeLimit - chronometer.GetRemainingTime();
                challengeScore.points = chronometer.GetRemainingTime();
                challengeScore.completed = true;

                //Actualizo el score info del challengeinfo
                challengeInfo.UpdateScore(challengeScore);

                OnCompleteChallenge(challengeScore.completed);

                HideAllWayPoints();

                guiChallengeController.guiChallengeSprint.ShowResultPanel(challengeScore, true);
            }

			// Adds the split to the GUI at the waypoint's 1-based position among the passed ones;
			// runs for final and non-final waypoints.
			guiChallengeController.guiChallengeSprint.InsertEntryTime(passedWayPoints.Count, newCheckpoint.partialtime);
        }
	}
	
	private void OnCronometerCountDownEnd(CountDownTimer timer)
    {
        // On timeout the recorded time is the full limit and the run counts as not completed.
        challengeScore.time = challengeInfo.configurationInfo.timeLimit;
        challengeScore.completed = false;

        FillUpUncompletedCheckpoints();
        //Oculto todos los waypoints
        HideAllWayPoints();
        guiChallengeController.guiChallengeSprint.ShowResultPanel(challengeScore, false);
        OnCompleteChallenge(challengeScore.completed);
    }

    /// <summary>
    /// Adds one entry with a split of -1 for each waypoint left. Names continue the count, so after
    /// two passes and three left they are "3", "4" and "5".
    /// </summary>
    private void FillUpUncompletedCheckpoints()
    {
        int currentCount = wayPoints.Count;
        for (int i = 0; i < currentCount; i++)
        {
            lastWayPointRegisterIndex++;
            //Aca agregamos la información del checkpoint que no fue superado
            CheckpointValue newCheckpoint = new CheckpointValue();
            newCheckpoint.checkpointname = "" + (lastWayPointRegisterIndex + 1);
            newCheckpoint.partialtime = -1;
            challengeScore.checkpoints.Add(newCheckpoint);
        }
    }
	
	public override void ExitChallenge(bool mustSendQuitAnalitics)
	{
        // Same exit order as the search challenge. QUIT is reported only when requested.
        stuntReader.StopChallenge();
        RepositionCarOnExitPoint();
        Scene2GameLogic.instance.FreeModeEnter();

		if (mustSendQuitAnalitics) {
			Singleton<ManagerAnalitycs>.instance.ChallengeEnd(
				Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID,
				this.challengeInfo.challengeType,
				this.challengeInfo.challengeID,
				Analitycs_CHALLENGE_EXIT_STATUS.QUIT,
				challengeInfo.completed,
				challengeInfo.scoreInfo.time,
				challengeInfo.configurationInfo.timeLimit);
		}

        base.ExitChallenge(mustSendQuitAnalitics);
    }

	public override void ExitChallengeToGarage()
	{
        stuntReader.StopChallenge();
        Scene2GameLogic.instance.FreeModeEnter();
		Singleton<ManagerAnalitycs>.instance.ChallengeEnd(
			Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID,
			this.challengeInfo.challengeType,
			this.challengeInfo.challengeID,
			Analitycs_CHALLENGE_EXIT_STATUS.QUIT,
			challengeInfo.completed,
			challengeInfo.scoreInfo.time,
			challengeInfo.configurationInfo.timeLimit);

        base.ExitChallengeToGarage();
    }

    public override void RepositionAndLockCar()
    {
        // Both car methods skip the vehicle parent when it is null, but still toggle mobile input.
        if (Singleton<ManagerCarLoader>.instance.selectedCarStatus.vehicleParentReference != null)
        {
            Singleton<ManagerCarLoader>.instance.selectedCarStatus.vehicleParentReference.ebrakeInput = 1.0f;
        }

        Singleton<ManagerCarLoader>.instance.selectedCarTransform.GetComponent<MobileInputGet>().enabled = false;
        
        base.RepositionAndLockCar();
    }

    public override void RepositionCarOnExitPoint()
    {
        base.RepositionCarOnExitPoint();
    }

    public override void PrepareCarForChallenge()
    {
        if (Singleton<ManagerCarLoader>.instance.selectedCarStatus.vehicleParentReference != null)
        {
            Singleton<ManagerCarLoader>.instance.selectedCarStatus.vehicleParentReference.SetEbrake(0.0f);
            // Removes all rigidbody position and rotation constraints so the car can move freely.
            Singleton<ManagerCarLoader>.instance.selectedCarStatus.vehicleParentReference.rb.constraints = RigidbodyConstraints.None;
        }

        Singleton<ManagerCarLoader>.instance.selectedCarTransform.GetComponent<MobileInputGet>().enabled = true;
        
        base.PrepareCarForChallenge();
    }
}
