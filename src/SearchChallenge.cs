/*
 * Runs the search challenge, in which hits add to a score until a countdown ends.
 * InitializeChallenge builds the shared GUI_ChallengeController, starts the chronometer and locks
 * the car. StartChallenge later releases the car and starts timing. UpdateScoreHit and
 * UpdateScoreTrap change challengeScore. When the static countdown-end event fires, the score is
 * checked against the info, saved, and shown on the result panel.
 */
using UnityEngine;
using Chronometer;

public class SearchChallenge : Challenge {
	
	public StuntReaderSearch stuntReader;		//Referencia al componente que lee las volteretas
	
	public GameObject searchChallengeGUI;//GameObject que contiene el prefab con la GUI de los retos
	public GUI_ChallengeController guiChallengeController;

    public SearchChallengeInfo challengeInfo;
    public ScoreSearchChallengeInfo challengeScore;

    [Header("Challenge Configuration")]
    public SearchChallengeConfiguration challengeConfiguration;

    private void Start()
    {
		// Looks for a child timer only if none was assigned in the inspector.
		if(chronometer == null)
		{
			chronometer = GetComponentInChildren<CountDownTimer>();
		}
		
		Scene2GameLogic.instance.ChallengeModeEnter();
	}
	
	
	private void OnEnable () 
	{
		// Subscribes to a static event, so the end of any CountDownTimer's countdown calls this
		// handler while this component is enabled.
		CountDownTimer.OnCronometerCountDownEnd += OnCronometerCountDownEnd;
		OnEnableChallengue (this);
	}
	private void OnDisable()
	{
		CountDownTimer.OnCronometerCountDownEnd -= OnCronometerCountDownEnd;
	}

	public void StartChallenge()
	{
        if (stuntReader != null)
        {
            stuntReader.StartChallenge();
        }

        if (chronometer != null)
        {
            // The timer counts down from the time limit in the challenge configuration.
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

	public override void InitializeChallenge(ChallengeInfo ch_info)
	{
		// Throws InvalidCastException if the info is not a SearchChallengeInfo.
		this.challengeInfo = (SearchChallengeInfo) ch_info;
		
		GameObject temp = GameObject.Instantiate(searchChallengeGUI);
		// Parents the GUI under the first NGUI root and resets its scale and position so it fills
		// that root.
		temp.transform.parent = UIRoot.list[0].transform;
		temp.transform.localScale = Vector3.one;
		temp.transform.localPosition = Vector3.zero;

		guiChallengeController = temp.GetComponent<GUI_ChallengeController>();
		
		if(guiChallengeController != null)
		{
			// InitializeGui must run before SetChallengeSearch, because SetChallengeSearch then
			// sets the type to Search.
			guiChallengeController.InitializeGui(challengeInfo);
			guiChallengeController.SetChallengeSearch(this);
		}

		if(chronometer == null)
		{
			chronometer = GetComponentInChildren<CountDownTimer>();
		}

        if (stuntReader != null)
        {
            stuntReader.Initialize(this);
        }

        base.InitializeChallenge (challengeInfo);

        // The chronometer gets the GUI controller, even if it is null here, along with the time
        // limit.
        chronometer.Initialize(challengeInfo.configurationInfo.timeLimit, guiChallengeController);
        RepositionAndLockCar();
    }

	public override void RetryChallenge(bool isFinished){

		// An unfinished challenge reports RETRY with its points against the minimum points; a
		// finished one sends no event here.
		if(!isFinished){
			Singleton<ManagerAnalitycs>.instance.ChallengeEnd(
				Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID,
				this.challengeInfo.challengeType,
				this.challengeInfo.challengeID,
				Analitycs_CHALLENGE_EXIT_STATUS.RETRY,
				challengeInfo.completed,
				challengeInfo.scoreInfo.points,
				challengeInfo.configurationInfo.minimunPoints);
		}

		base.RetryChallenge(isFinished);
	}
    
    private void OnCronometerCountDownEnd(CountDownTimer timer)
    {
        bool chCompleted = challengeInfo.CheckComplete(challengeScore);
        if (chCompleted)
        {
            // scoreInfo.completed is read before UpdateScore runs. A challenge already completed
            // on an earlier attempt sets ReduceRewardForChallenge to true.
            if (!challengeInfo.scoreInfo.completed)
            {
                Singleton<ManagerPlayerProgress>.instance.ReduceRewardForChallenge = false;
            }
            else
            {
                Singleton<ManagerPlayerProgress>.instance.ReduceRewardForChallenge = true;
            }

            challengeInfo.UpdateScore(challengeScore);
            guiChallengeController.guiChallengeSearch.ShowResultPanel(challengeScore, true);
        }
        else
        {
            challengeInfo.UpdateScore(challengeScore);
            guiChallengeController.guiChallengeSearch.ShowResultPanel(challengeScore, false);
        }
        
        OnCompleteChallenge(chCompleted);
    }

    public void UpdateScoreHit(float hit)
	{
		// pointsPerHit is 1, so a hit of 3 adds 3 points, while positiveHits always goes up by
		// one.
		float pointsToAdd = hit * SearchChallengeConfiguration.pointsPerHit;
		challengeScore.positiveHits++;
		challengeScore.positivePoints += pointsToAdd;
		challengeScore.points += pointsToAdd;
		guiChallengeController.guiChallengeSearch.UpdateDestructionScore(pointsToAdd);
	}
	
	public void UpdateScoreTrap(float hit)
	{
        // The product is added to the score, so the sign of hit sets the direction. For example,
        // points 1 with hit -2 gives -1, which is then raised to 0.
        float pointsToSubtract = hit * SearchChallengeConfiguration.pointsLostPerTrap;
        challengeScore.negativeHits++;
        challengeScore.negativePoints += pointsToSubtract;
        challengeScore.points += pointsToSubtract;

        // The total never drops below zero, but negativePoints keeps the full amount.
        if (challengeScore.points < 0)
            challengeScore.points = 0;


        guiChallengeController.guiChallengeSearch.UpdateDestructionScore(pointsToSubtract);
	}
	
	public override void ExitChallenge(bool mustSendQuitAnalitics)
	{
		// Stops the stunt reader and moves the car to the exit point before free mode and the base
		// exit. QUIT is reported only when the caller asks for it.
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
				challengeInfo.scoreInfo.points,
				challengeInfo.configurationInfo.minimunPoints);
		}

        base.ExitChallenge(mustSendQuitAnalitics);
    }

    public override void ExitChallengeToGarage()
    {
		stuntReader.StopChallenge();
		Scene2GameLogic.instance.FreeModeEnter();
		// Going to the garage always reports QUIT and does not move the car.
		Singleton<ManagerAnalitycs>.instance.ChallengeEnd(
			Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID,
			this.challengeInfo.challengeType,
			this.challengeInfo.challengeID,
			Analitycs_CHALLENGE_EXIT_STATUS.QUIT,
			challengeInfo.completed,
			challengeInfo.scoreInfo.points,
			challengeInfo.configurationInfo.minimunPoints);

        base.ExitChallengeToGarage();
    }

    public override void RepositionAndLockCar()
    {
		// Sets the e-brake to full and turns off mobile input before the base class places the
		// car.
		Singleton<ManagerCarLoader>.instance.selectedCarStatus.vehicleParentReference.ebrakeInput = 1.0f;
        Singleton<ManagerCarLoader>.instance.selectedCarTransform.GetComponent<MobileInputGet>().enabled = false;
        
        
        
        base.RepositionAndLockCar();
    }

	public override void RepositionCarOnExitPoint()
	{
		base.RepositionCarOnExitPoint();
	}

    public override void PrepareCarForChallenge()
    {
        // Undoes RepositionAndLockCar by releasing the e-brake and turning input back on.
        Singleton<ManagerCarLoader>.instance.selectedCarStatus.vehicleParentReference.SetEbrake(0.0f);
        Singleton<ManagerCarLoader>.instance.selectedCarTransform.GetComponent<MobileInputGet>().enabled = true;
        base.PrepareCarForChallenge();
    }
}
