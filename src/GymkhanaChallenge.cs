/*
 * Runs a gymkhana challenge: a stunt reader adds up points while a countdown runs, and when the
 * countdown ends the score is checked against the info's minimum points. InitializeChallenge
 * copies the limits into the configuration, spawns the challenge GUI and wires the stunt reader
 * and chronometer. It then holds the car at the start point with the ebrake set. StartChallenge
 * starts scoring and the countdown and releases the car. Retry, exit and exit-to-garage stop the
 * stunt reader and report analytics around the base behaviour.
 */
using UnityEngine;

public class GymkhanaChallenge : Challenge
{
    #region Variables

    public StuntReaderGymkhana stuntMaster;
    public GameObject gymkanaChallengeGUI;
    public GUI_ChallengeController guiChallengeController;

    [Header("Challenge Configuration")]
    public GymkanaChallengeConfiguration challengeConfiguration;

    public float finalPoints;

    public GymkhanaChallengeInfo challengeInfo;

    #endregion

    #region Methods

    void Awake()
	{
	}

    void Start()
    {
        // Switches the game into challenge mode as soon as the challenge scene starts, which hides
        // the entry points through their Hide subscription.
        Scene2GameLogic.instance.ChallengeModeEnter();
    }

    public override void InitializeChallenge(ChallengeInfo ch_info)
    {
        // The cast requires the info from the controller to be a GymkhanaChallengeInfo; any other
        // type throws InvalidCastException.
        challengeInfo = (GymkhanaChallengeInfo)ch_info;

        challengeConfiguration.minimunPoints = challengeInfo.configurationInfo.minimunPoints;
        challengeConfiguration.timeForTheChallenge = challengeInfo.configurationInfo.timeLimit;

        // UI instance initialization
        GameObject instancedGUI = (GameObject)Instantiate(gymkanaChallengeGUI);
        // Parented to the first UI root, then its scale and local position are reset so the prefab
        // sits at the root's origin.
        instancedGUI.transform.parent = UIRoot.list[0].transform;
        instancedGUI.transform.localScale = Vector3.one;
        instancedGUI.transform.localPosition = Vector3.zero;

        // Asign values
        guiChallengeController = instancedGUI.GetComponent<GUI_ChallengeController>();
        if (guiChallengeController != null)
        {
            guiChallengeController.InitializeGui(challengeInfo);
            guiChallengeController.SetChallengeGymkana(this);
        }

        // The countdown timer is taken from this object's children, replacing any value set in the
        // inspector.
        chronometer = this.transform.GetComponentInChildren<CountDownTimer>();
        
        if (stuntMaster != null)
        {
            stuntMaster.Initialize(challengeConfiguration, guiChallengeController, this);
        }

        // The base call comes after the stunt reader is set up and before the chronometer. It
        // loads the circuit and props scenes and disables input.
        base.InitializeChallenge(challengeInfo);

        if (chronometer != null)
        {
            chronometer.Initialize(challengeConfiguration.timeForTheChallenge, guiChallengeController);
        }

        // Holds the car at the start point until StartChallenge releases it.
        RepositionAndLockCar();
    }

    public override void RetryChallenge(bool isFinished)
    {
        // Only an unfinished retry reports RETRY, together with the current score and the minimum
        // points.
        if (!isFinished)
        {
            Singleton<ManagerAnalitycs>.instance.ChallengeEnd(Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID, challengeInfo.challengeType, challengeInfo.challengeID, Analitycs_CHALLENGE_EXIT_STATUS.RETRY, challengeInfo.completed, challengeInfo.scoreInfo.totalPoints, challengeInfo.configurationInfo.minimunPoints);
        }

        base.RetryChallenge(isFinished);
        stuntMaster.StopChallenge();
    }

    public override void RepositionAndLockCar()
    {
        // With the ebrake fully on and the car's input disabled, the car stays put. Stunt points
        // are reset with 0 here and with 1 in PrepareCarForChallenge.
        Singleton<ManagerCarLoader>.instance.selectedCarStatus.vehicleParentReference.ebrakeInput = 1.0f;
        Singleton<ManagerCarLoader>.instance.selectedCarTransform.GetComponent<MobileInputGet>().enabled = false;
        stuntMaster.ResetAllPoints(0);
        base.RepositionAndLockCar();
    }

    public override void RepositionCarOnExitPoint()
    {
        base.RepositionCarOnExitPoint();
    }

    public override void PrepareCarForChallenge()
    {
        Singleton<ManagerCarLoader>.instance.selectedCarStatus.vehicleParentReference.SetEbrake(0.0f);
        Singleton<ManagerCarLoader>.instance.selectedCarTransform.GetComponent<MobileInputGet>().enabled = true;

        stuntMaster.ResetAllPoints(1);
        base.PrepareCarForChallenge();
    }

    public void StartChallenge()
    {
        if (stuntMaster != null)
        {
            stuntMaster.StartChallenge();
        }

        if (chronometer != null)
        {
            // The countdown length is the time limit copied from the info in InitializeChallenge.
            chronometer.StartCountDown(challengeConfiguration.timeForTheChallenge);
        }

        PrepareCarForChallenge();
        // Reports the start with the car requirement for this challenge and the currency, id and
        // amount of all three thimblerig prizes.
        Singleton<ManagerAnalitycs>.instance.ChallengeStart(Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID, challengeInfo.challengeType, challengeInfo.challengeID, Singleton<ManagerChallengeChronometer>.instance.GetCarRequirement(challengeInfo.playerPrefsKey), ManagerAnalitycs.typeByCurrency(challengeInfo.slotsThimblerig.prize1.currencyType), challengeInfo.slotsThimblerig.prize1.id, challengeInfo.slotsThimblerig.prize1.amount, ManagerAnalitycs.typeByCurrency(challengeInfo.slotsThimblerig.prize2.currencyType), challengeInfo.slotsThimblerig.prize2.id, challengeInfo.slotsThimblerig.prize2.amount, ManagerAnalitycs.typeByCurrency(challengeInfo.slotsThimblerig.prize3.currencyType), challengeInfo.slotsThimblerig.prize3.id, challengeInfo.slotsThimblerig.prize3.amount);
    }

    void OnEnable()
    {
        // The countdown event is static, so every enabled GymkhanaChallenge handles the end of any
        // timer. The subscription is removed in OnDisable.
        CountDownTimer.OnCronometerCountDownEnd += OnCronometerCountDownEnd;
        OnEnableChallengue(this);
    }

    void OnDisable()
    {
        CountDownTimer.OnCronometerCountDownEnd -= OnCronometerCountDownEnd;
    }

    void OnCronometerCountDownEnd(CountDownTimer timer)
    {
        ScoreGymkhanaChallengeInfo score = stuntMaster.GetPoints();
        bool success = false;
        // ReduceRewardForChallenge is set false on the first successful completion and true when
        // the stored score was already completed. A failure leaves the flag unchanged.
        if (challengeInfo.CheckComplete(score))
        {
            success = true;
            if (!challengeInfo.scoreInfo.completed)
            {
                Singleton<ManagerPlayerProgress>.instance.ReduceRewardForChallenge = false;
            }
            else
            {
                Singleton<ManagerPlayerProgress>.instance.ReduceRewardForChallenge = true;
            }
        }
        else
        {
            success = false;
        }
        // UpdateScore runs after scoreInfo.completed has been read, so that flag reflects the
        // result from before this run.
        challengeInfo.UpdateScore(score);
        OnCompleteChallenge(success);
        guiChallengeController.guiChallengeGymkana.ShowResultPanel(score, success);
    }

    public override void ExitChallenge(bool mustSendQuitAnalitics)
    {
        stuntMaster.StopChallenge();
        // The car is moved back before the base unloads the scenes.
        RepositionCarOnExitPoint();

        Scene2GameLogic.instance.FreeModeEnter();
        if (mustSendQuitAnalitics)
        {
            Singleton<ManagerAnalitycs>.instance.ChallengeEnd(Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID, challengeInfo.challengeType, challengeInfo.challengeID, Analitycs_CHALLENGE_EXIT_STATUS.QUIT, challengeInfo.completed, challengeInfo.scoreInfo.totalPoints, challengeInfo.configurationInfo.minimunPoints);
        }
        base.ExitChallenge(mustSendQuitAnalitics);
    }

    public override void ExitChallengeToGarage()
    {
        stuntMaster.StopChallenge();
        Scene2GameLogic.instance.FreeModeEnter();
        // Always reports QUIT, whereas ExitChallenge does so only when asked; the base method it
        // calls next has an empty body.
        Singleton<ManagerAnalitycs>.instance.ChallengeEnd(Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID, challengeInfo.challengeType, challengeInfo.challengeID, Analitycs_CHALLENGE_EXIT_STATUS.QUIT, challengeInfo.completed, challengeInfo.scoreInfo.totalPoints, challengeInfo.configurationInfo.minimunPoints);
        base.ExitChallengeToGarage();
    }

    #endregion
}
