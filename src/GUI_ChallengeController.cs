/*
 * Coordinates the UI of a running challenge: an instance is created from the prefab by a
 * challenge's InitializeChallenge, which calls InitializeGui and then the matching Set* method to
 * link the challenge manager and its panel. Afterwards it moves the player through welcome,
 * countdown, pause and exit panels. It passes countdown, exit, retry, garage and chronometer calls
 * to the manager or panel that matches challangeType. Exit and retry end by destroying this GUI
 * object, so a new challenge builds a fresh one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GUI_ChallengeController : Gui_Challenge {


	[Header("Elementos comunes")]
	public UIPanel pnStartChallenge;				//UIPanel que contiene la informacion del inicio del reto
	public UIPanel pnCountDown;						//UIPanel que contiene la cuenta regresiva para iniciar el reto
	public UIPanel pnChallengePause;				//UIPanel que contiene informacion cuando se pausa el reto
	public UIPanel pnChallengeWin;					//UIPanel que contiene informacion cuando se gana el reto
    [HideInInspector]
    public Gui_ChallengeCountDown gui_ChallengeCountDown;
    [HideInInspector]
    public GUIPnChallengeFinish guiPnChallengeFinish_win;
    [HideInInspector]
    public GUIPnChallengeFinish guiPnChallengeFinish_lose;
    public UIPanel pnChallengeLose;					//UIPanel que contiene informacion cuando se pierde el reto
	
	[Header("Externas")]
	public GUI_ChallengeSprint guiChallengeSprint;	//Referencia a la GUI para el reto de sprint
	public GUI_ChallengeRadar guiChallengeRadar;	//Referencia a la GUI para el reto del radar
	public GUI_ChallengeSearch guiChallengeSearch;	//Referencia a la GUI para la ruleta
	public GUI_ChallengeGymkana guiChallengeGymkana;//Referencia a la GUI para la gymkana

	public ChallengeType challangeType;				//Variable que indica cual tipo de reto se está activo
	public ChallengeInfo challengeInfo;				//Structura con la información de los retos
    public GUIControllerGame guiControllerGame;       //Referencia a la clase que administra la GUI con la que el jugador corre carros

    private GUIPnChallengePausePanel gUIPnChallengePausePanel;

	private static GUI_ChallengeController _instance;	//Referencia a la instancia que administra la GUI de los retos
	
	[HideInInspector]
	public SprintChallenge managerSprint;			//Referencia al manager del reto de sprint
	[HideInInspector]
	public RadarChallenge managerRadar;				//Referencia al manager del reto del radar
	[HideInInspector]
	public SearchChallenge managerSearch;			//Referencia al manager del reto de la ruleta
	[HideInInspector]
	public GymkhanaChallenge managerGymkana;		//Referencia al manager del reto de la gymkhana

	
	/// <summary>
	/// Looks the controller up in the scene on first access and caches it; returns null when none
	/// is in the scene.
	/// </summary>
	public static GUI_ChallengeController instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = GameObject.FindObjectOfType<GUI_ChallengeController>();
			}
			
			return _instance;
		}
	}

	/// <summary>
	/// Caches the components that sit on the panels. This runs before Start, so the pause panel
	/// reference is ready when Start registers its continue button.
	/// </summary>
	private void Awake()
	{
		gui_ChallengeCountDown = pnCountDown.GetComponent<Gui_ChallengeCountDown>();
		guiPnChallengeFinish_win = pnChallengeWin.GetComponent<GUIPnChallengeFinish>();
		guiPnChallengeFinish_lose = pnChallengeLose.GetComponent<GUIPnChallengeFinish>();
        guiControllerGame = FindObjectOfType<GUIControllerGame>();

        gUIPnChallengePausePanel = pnChallengePause.GetComponent<GUIPnChallengePausePanel>();
    }
    private void Start()
    {
        // Hands the game HUD's pause and resume hooks over to this controller while the challenge
        // runs.
        guiControllerGame.SetPauseFunction(ShowPauseMenu);
        guiControllerGame.SetBackPauseFunction(gUIPnChallengePausePanel.OnContinueButton);
        // Pressing back during the challenge opens the pause menu.
        Singleton<BackButton>.instance.AddAction(ShowPauseMenu);
    }
    
	void OnEnable()
	{

	}

	/// <summary>
	/// Removes both back-button actions this controller may have added, checking first that the
	/// BackButton singleton still exists.
	/// </summary>
	void OnDisable()
	{
        if (Singleton<BackButton>.instance)
        {
            Singleton<BackButton>.instance.RemoveAction(ShowPauseMenu);
        }

        if (Singleton<BackButton>.instance)
        {
            Singleton<BackButton>.instance.RemoveAction(gUIPnChallengePausePanel.OnContinueButton);
        }
    }

	/// <summary>
	/// Each Set* method links the manager to this controller and to its panel, keeps the panel
	/// hidden until the challenge begins, and sets challangeType. Because challenges call it after
	/// InitializeGui, it overrides the type copied from the info.
	/// </summary>
	public void SetChallengeSprint(SprintChallenge sc)
	{
		managerSprint = sc;
		guiChallengeSprint.managerSprint =sc;
		guiChallengeSprint.pnSprint.gameObject.SetActive(false);
        challangeType = ChallengeType.Sprint;
    }
	
	public void SetChallengeRadar(RadarChallenge rc)
	{
		managerRadar = rc;
		guiChallengeRadar.managerRadar = rc;
		guiChallengeRadar.pnRadar.gameObject.SetActive(false);
        challangeType = ChallengeType.Radar;
    }
	
	public void SetChallengeSearch(SearchChallenge sc)
	{
		managerSearch = sc;
		guiChallengeSearch.managerSearch = sc;
		guiChallengeSearch.pnSearch.gameObject.SetActive(false);
        challangeType = ChallengeType.Search;
    }

	public void SetChallengeGymkana(GymkhanaChallenge gc)
	{
		managerGymkana = gc;
		guiChallengeGymkana.managerGymkhana = gc;
		guiChallengeGymkana.pnGymkana.gameObject.SetActive(false);
        challangeType = ChallengeType.Gymkhana;
    }


    /// <summary>
    /// Turns off the BackButton component, stores the info, hands it to the start panel and opens
    /// the welcome screen.
    /// </summary>
    public void InitializeGui(ChallengeInfo challengeInfo)
	{
        Singleton<BackButton>.instance.enabled = false;
        this.challengeInfo = challengeInfo;
		this.challangeType = challengeInfo.challengeType;
        
        pnStartChallenge.GetComponent<GUIPnStartChallenge>().challengeInfo = challengeInfo;

		ShowWelcomeScreen();
	}
	
	//UI METHODS
	public void ShowWelcomeScreen()
	{
        // Hides the HUD and resets vehicle input; the Gymkhana GUI object is hidden on every
        // challenge type.
        ShowHud(false);
        Scene2GameLogic.instance.vehicleAxesInput.Reset(false);
        pnStartChallenge.gameObject.SetActive(true);
        pnChallengeWin.gameObject.SetActive(false);
        pnChallengeLose.gameObject.SetActive(false);
        guiChallengeGymkana.gameObject.SetActive(false);
       
    }

    public void ShowHud(bool active)
    {
        guiControllerGame.guiWdHUD.gameObject.SetActive(active);
    }

    /// <summary>
    /// Clears the flag saying the player is entering a challenge, swaps the start panel for the
    /// countdown, then starts the countdown and tells the manager.
    /// </summary>
    public override void StartCountDown()
    {
        Singleton<ManagerChallenge>.instance.enterAChallenge = false;
        pnStartChallenge.gameObject.SetActive(false);
        pnCountDown.gameObject.SetActive(true);
        pnCountDown.GetComponent<Gui_ChallengeCountDown>().SetChallengeType(challangeType);
        guiControllerGame.UpdateGUIChallenge(true);
        gui_ChallengeCountDown.StartCountDown();

        CountDownToStartChallengeInProgress();

    }

    /// <summary>
    /// Uses the manager stored by the Set* call for the current type. Any type not listed here does
    /// nothing.
    /// </summary>
    public void CountDownToStartChallengeInProgress()
    {
        switch (challangeType)
        {
            case ChallengeType.Sprint:
                managerSprint.CountDownInProgress();
                break;
            case ChallengeType.Gymkhana:
                managerGymkana.CountDownInProgress();
                break;
            case ChallengeType.Radar:
                managerRadar.CountDownInProgress();
                break;
            case ChallengeType.Search:
                managerSearch.CountDownInProgress();
                break;
        }
    }

    /// <summary>
    /// Shows the loading panel at once. The actual teardown runs in the coroutine one frame later.
    /// </summary>
    public override void ExitChallenge(bool mustSendQuitAnalitics)
    {
		NGUITools.SetActive (Scene2GameLogic.instance.pnLoadingExitChallenge.gameObject, true);
		Scene2GameLogic.instance.isFakeLoading = true;
		StartCoroutine (ExitCoroutine (mustSendQuitAnalitics));
	}

	IEnumerator ExitCoroutine(bool mustSendQuitAnalitics)
	{
		// Waits in real time, ignoring Time.timeScale, so the delay still runs out while the game
		// is paused.
		yield return new WaitForSecondsRealtime (0.1f);
		ShowHud(true);
		guiControllerGame.UpdateGUIChallenge(false);
		switch (challangeType)
		{
		case ChallengeType.Sprint:
			managerSprint.ExitChallenge(mustSendQuitAnalitics);
			break;
		case ChallengeType.Gymkhana:
			// The Gymkhana and Search panels get TimeUP before their manager exits. The same order
			// is used in RetryChallenge and GoToGarage.
			guiChallengeGymkana.gUIPnGhymkhana.TimeUP();
			managerGymkana.ExitChallenge(mustSendQuitAnalitics);
			break;
		case ChallengeType.Radar:
			managerRadar.ExitChallenge(mustSendQuitAnalitics);
			break;
		case ChallengeType.Search:
			guiChallengeSearch.gUIPnSearch.TimeUP();
			managerSearch.ExitChallenge(mustSendQuitAnalitics);
			break;
		}
		// Destroys this GUI object after the manager has exited, so a new challenge has to create
		// a new one.
		Destroy(gameObject);
	}
	
	public override void RetryChallenge(bool isFinished)
	{
		switch (challangeType)
		{
		case ChallengeType.Sprint:
			managerSprint.RetryChallenge(isFinished);
			break;
		case ChallengeType.Gymkhana:
			guiChallengeGymkana.gUIPnGhymkhana.TimeUP();
			managerGymkana.RetryChallenge(isFinished);
			break;
		case ChallengeType.Radar:
			managerRadar.RetryChallenge(isFinished);
			break;
		case ChallengeType.Search:
			guiChallengeSearch.gUIPnSearch.TimeUP();
			managerSearch.RetryChallenge(isFinished);
			break;
		}
        // Ends the pause after the manager's retry logic has run, then resets input and destroys
        // this GUI.
        Scene2GameLogic.instance.EndPause();
        Scene2GameLogic.instance.vehicleAxesInput.Reset(false);
        Destroy(gameObject);
	}

	public void ShowPauseMenu()
	{
        // While the pause panel is open, pressing back triggers its continue button.
        Singleton<BackButton>.instance.AddAction(gUIPnChallengePausePanel.OnContinueButton);

        Scene2GameLogic.instance.Pause();
        pnChallengePause.gameObject.SetActive(true);
        ShowHud(false);
	}
	
	public void UpdateChronometer(float timeLeft)
	{
		switch (challangeType)
		{
		case ChallengeType.Sprint:
			guiChallengeSprint.UpdateChronometer(timeLeft);
			break;
		case ChallengeType.Gymkhana:
			guiChallengeGymkana.UpdateChronometer(timeLeft);
			break;
		case ChallengeType.Radar:
			guiChallengeRadar.UpdateChronometer(timeLeft);
			break;
		case ChallengeType.Search:
			guiChallengeSearch.UpdateChronometer(timeLeft);
			break;
		}
	}

	/// <summary>
	/// Only the Sprint UI shows a total time; other challenge types ignore the call.
	/// </summary>
	public void UpdateChronometerTotalTime(float timeLeft)
	{
		switch (challangeType)
		{
		case ChallengeType.Sprint:
			guiChallengeSprint.UpdateChronometerTotalTime (timeLeft);
			break;
		}
	}

	public void GoToGarage()
	{
		switch (challangeType)
		{
		case ChallengeType.Sprint:
			managerSprint.ExitChallengeToGarage();
			break;
		case ChallengeType.Gymkhana:
			guiChallengeGymkana.gUIPnGhymkhana.TimeUP();
			managerGymkana.ExitChallengeToGarage();
			break;
		case ChallengeType.Radar:
			managerRadar.ExitChallengeToGarage();
			break;
		case ChallengeType.Search:
			guiChallengeSearch.gUIPnSearch.TimeUP();
			managerSearch.ExitChallengeToGarage();
			break;
		}
        // Loads the garage with the selected car, then clears the challenge flags and the pending
        // challenge info in ManagerScenes.
        Singleton<ManagerScenes>.instance.GoToGarage(Singleton<ManagerCarLoader>.instance.selectedCarInfo);
        Singleton<ManagerChallenge>.instance.enterAChallenge = false;
        Singleton<ManagerScenes>.instance.goToChallenge = false;
        Singleton<ManagerScenes>.instance.challengeInfo = null;
    }
}
