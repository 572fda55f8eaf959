/*
 * Runs the menu top bar, where Settings, Gacha, Missions, Challenges and the credit store act as
 * mutually exclusive toggles. Opening one closes the roulette, hides the other sections through
 * HideAll, shows the chosen one, hides the pause panel, registers BackAll with the back button and
 * clears the other flags; opening it again reverses this. The flags feed UpdateTopBarButtons,
 * which puts an inactive overlay on each closed section. The static OnTopBarElementOpen event
 * reports every open and close, and the bar keeps the gacha and missions notification dots current
 * from their events.
 */
using UnityEngine;

public class GUIWdTopBar : MonoBehaviour {
    public static TopBarElementOpenCalBack OnTopBarElementOpen;
    public static PnSettingCloseCalBack OnPnSettingClose;
    private static GUIWdTopBar _instance;

    /// <summary>
    /// Looked up in the scene on first access and then cached. It stays null if no GUIWdTopBar
    /// exists, and because Unity compares destroyed objects equal to null, a destroyed instance is
    /// searched for again.
    /// </summary>
    public static GUIWdTopBar instance {
        get {
            if (_instance == null) {
                _instance = FindObjectOfType<GUIWdTopBar>();
            }

            return _instance;
        }
    }

    /// <summary>
    /// Set in Start only when the first UIRoot has a GUIControllerGame; otherwise it stays null,
    /// and every use checks for that.
    /// </summary>
    private GUIPnPause pnPause2Game;  //Panel de pausa in-game
    /// <summary>
    /// Set in Start only when the first UIRoot has a GUIControllerMainMenu; HideAll checks it
    /// before hiding the popup.
    /// </summary>
    private UIPanel pnPopupExitApp;

    public UIWidget wdSettings;
    public UIWidget wdTempFade;
    private GUITopBarButtonColors guiTopBarButtonColors_Settings;

    [Header("Panel de testing")]
    public UIPanel pnTesting;
    public UIPanel pnTestingChallenges;
    public UIPanel pnTestingMission;

    [Header("GUI References")]
    public UIWidget wdBackButton;
    public GUIPnMapController guiPnMapController;
    public UIPanel pnSettings;
    public UIPanel pnMissions;
    public GUIPnChallengeMain pnChallengeMain;

    [Header("Pop Ups")]
    public UIPanel firstTimeDialyMissionPopUp;

    private GUIControllerGame guiControllerGame;
    private GUIControllerMainMenu guiControllerMainMenu;

    [Header("Referencia al padre")]
    public GameObject parent;

    [Header("Notificaciones")]
    public UIWidget wdGachaNotification;
    public UIWidget wdMissionsNotification;

    [Header("Botones topbar")]
    public UIWidget wdMissionsActive;
    public UIWidget wdMissionsInactive;
    public UIWidget wdChallengesActive;
    public UIWidget wdChallengesInactive;
    public UIWidget wdCreditActive;
    public UIWidget wdCreditInactive;
    public UIWidget wdGachaActive;
    public UIWidget wdGachaInactive;
    public UIWidget wdSettingsActive;
    public UIWidget wdSettingsInactive;

    [HideInInspector] public bool rewardReadyToClaim = false;

    /// <summary>
    /// Marks which section is open. After any Show or OpenCreditStore call, at most one of these
    /// flags is true, and ResetFlags clears them all.
    /// </summary>
    private bool flagSettings = false;
    private bool flagGacha = false;
    private bool flagMissions = false;
    private bool flagChallenges = false;
    [HideInInspector] public bool flagCreditStore = false;
    /// <summary>
    /// These flags track only the testing panels and are separate from the section flags.
    /// </summary>
    private bool testingFlag = false;
    private bool testingChallenges = false;
    private bool testingMission = false;
       
    /// <summary>
    /// OnDisable removes the same four handlers. The missions dot is recomputed here because
    /// completion events are not received while the bar is disabled.
    /// </summary>
    private void OnEnable() {
        ManagerGacha.OnGachaAvaliable += EnableGachaNotification;
        GachaController.OnFreeGachaClaimed += DisableGachaNotification;

        MissionSlot.OnMissionSlotComplete += OnMissionSlotComplete;
        MissionSlot.OnMissionSlotTimeOut  += OnMissionSlotTimeOut;

        NGUITools.SetActive(wdMissionsNotification.gameObject, Singleton<MissionsManager>.instance.MissionReadyToClaim());

        UpdateTopBarButtons();
    }

    private void OnDisable() {
        ManagerGacha.OnGachaAvaliable -= EnableGachaNotification;
        GachaController.OnFreeGachaClaimed -= DisableGachaNotification;

        MissionSlot.OnMissionSlotComplete -= OnMissionSlotComplete;
        MissionSlot.OnMissionSlotTimeOut  -= OnMissionSlotTimeOut;
    }

    /// <summary>
    /// Only the first UIRoot is inspected. Whichever controller it carries supplies its panel, and
    /// the panel reference stays null when that controller is missing.
    /// </summary>
    private void Start() {
        guiControllerGame = UIRoot.list[0].GetComponent<GUIControllerGame>();
        if (guiControllerGame)
        {
            pnPause2Game = guiControllerGame.guiPnPause;
        }
        guiControllerMainMenu = UIRoot.list[0].GetComponent<GUIControllerMainMenu>();
        if (guiControllerMainMenu)
        {
            pnPopupExitApp = guiControllerMainMenu.pnPopUpCloseApplication;
        }
        
		guiTopBarButtonColors_Settings = wdSettings.GetComponent<GUITopBarButtonColors>();

		// The gacha dot starts from the gacha chrono's availability; EnableGachaNotification and
		// DisableGachaNotification update it after that.
		NGUITools.SetActive(wdGachaNotification.gameObject, Singleton<ManagerGacha>.instance.chronoController.data.isAvailable);
	}

	#region Buttons on TopBar

	public void UpdateTopBarButtons(){
        // Skips the update when wdMissionsInactive is unassigned or destroyed.
        if (!wdMissionsInactive) {
            return;
            }
        // An inactive overlay is shown for each closed section, so a true flag marks the button as
        // selected.
        NGUITools.SetActive(wdMissionsInactive.gameObject, !flagMissions);
        NGUITools.SetActive(wdChallengesInactive.gameObject, !flagChallenges);
        NGUITools.SetActive(wdCreditInactive.gameObject, !flagCreditStore);
        NGUITools.SetActive(wdGachaInactive.gameObject, !flagGacha);
        NGUITools.SetActive(wdSettingsInactive.gameObject, !flagSettings);
    }

	#endregion

	/// <summary>
	/// This is the action the sections register with the back button. It clears every flag, hides
	/// all sections and then reports that nothing is open.
	/// </summary>
	private void BackAll() {
        ResetFlags();
        HideAll();
        if (OnTopBarElementOpen != null)
            {
                OnTopBarElementOpen(false);
            }
    }

    /// <summary>
    /// Closes every section, the gacha, the map panels and the credit store popup. If a pause panel
    /// exists, it is shown again. wdTempFade is switched on at the start and off at the end of the
    /// same call.
    /// </summary>
    private void HideAll() {
        NGUITools.SetActive(wdTempFade.gameObject, true);
        
        pnSettings.gameObject.SetActive(false);
        pnChallengeMain.gameObject.SetActive(false);
        pnMissions.gameObject.SetActive(false);
        Singleton<ManagerGacha> .instance.CloseGacha ();

        if (guiPnMapController != null) {
            guiPnMapController.HideAll();
        }

        if (Singleton<ManagerCreditStore>.instance.pnInstantiate)
        {
            Singleton<ManagerCreditStore>.instance.pnInstantiate.GetComponent<GUIWdCreditStoreController>().CloseCreditStorePopUp();
        }

        // The pause panel comes back here; callers opening a section hide it again right
        // afterwards.
        if (pnPause2Game) {
            NGUITools.SetActive(pnPause2Game.gameObject, true);
        }
        if (pnPopupExitApp)
        {
            NGUITools.SetActive(pnPopupExitApp.gameObject, false);
        }
        
        NGUITools.SetActive(wdTempFade.gameObject, false);
        
    }
    
    /// <summary>
    /// Also called by BackButtonClick after the back action runs, so the buttons show no section
    /// selected.
    /// </summary>
    public void ResetFlags() {
        flagSettings          = false;
        flagChallenges        = false;
        flagMissions          = false;
        flagGacha             = false;
        flagCreditStore = false;

        UpdateTopBarButtons();
    }

    
	#region SETTINGS

	/// <summary>
	/// When settings is closed, this closes the roulette, hides everything, opens the panel and
	/// registers BackAll only if the panel is active. When settings is open, it hides only this
	/// panel, restores pause, removes BackAll and raises both OnTopBarElementOpen(false) and
	/// OnPnSettingClose.
	/// </summary>
	public void ShowSettings() {
		if (!flagSettings) {
			Singleton<ManagerRoulette>.instance.CloseRoulette();
			HideAll ();
			pnSettings.gameObject.SetActive (true);
			
			if (pnPause2Game) {
                NGUITools.SetActive(pnPause2Game.gameObject, false);
			}

			if (pnSettings.gameObject.activeSelf) {
                Singleton<BackButton>.instance.AddAction(BackAll);    
            }

            flagChallenges   = false;
            flagMissions     = false;
            flagGacha        = false;
            flagCreditStore  = false;
            if (OnTopBarElementOpen != null)
            {
                OnTopBarElementOpen(true);
            }
		} else {
			pnSettings.gameObject.SetActive(false);
			
			if (pnPause2Game) {
                NGUITools.SetActive(pnPause2Game.gameObject, true);
			}
			    
			Singleton<BackButton>.instance.RemoveAction(BackAll); 
            if (OnTopBarElementOpen != null)
            {
                OnTopBarElementOpen(false);
            }
            if (OnPnSettingClose != null)
            {
                OnPnSettingClose();
            }
		}

		// The flag flips after the branch, so the branch tests the state from before the click.
		flagSettings = !flagSettings;
		UpdateTopBarButtons();
	}
	#endregion
	
	#region GACHA

	/// <summary>
	/// Same pattern as ShowSettings, except the panel belongs to ManagerGacha. BackAll is
	/// registered only if pnGacha exists and is active after LaunchGacha.
	/// </summary>
	public void ShowGacha () {
		if (!flagGacha) {
			Singleton<ManagerRoulette>.instance.CloseRoulette();
			HideAll ();
			Singleton<ManagerGacha> .instance.LaunchGacha ();
		
			if (pnPause2Game) {
                NGUITools.SetActive(pnPause2Game.gameObject, false);
			}

			if (Singleton<ManagerGacha> .instance.pnGacha && Singleton<ManagerGacha> .instance.pnGacha.gameObject.activeSelf) {
                Singleton<BackButton>.instance.AddAction(BackAll);    
            }

            flagChallenges   = false;
            flagMissions     = false;
            flagSettings     = false;
			flagCreditStore = false;
			
			if (OnTopBarElementOpen != null)
            {
                OnTopBarElementOpen(true);
            }
		} else {
		    Singleton<ManagerGacha> .instance.CloseGacha ();
		    
			if (pnPause2Game) {
                NGUITools.SetActive(pnPause2Game.gameObject, true);
			}
			
			Singleton<BackButton>.instance.RemoveAction(BackAll); 
            if (OnTopBarElementOpen != null)
            {
                OnTopBarElementOpen(false);
            }
		}

		flagGacha = !flagGacha;
		UpdateTopBarButtons();
	}
	#endregion

	#region MISSIONS

    /// <summary>
    /// Same open/close pattern as ShowSettings for pnMissions. The close path also allows
    /// pnMissions to be unassigned.
    /// </summary>
    public void ShowMissions() {
		if (!flagMissions) {
			Singleton<ManagerRoulette>.instance.CloseRoulette();
			HideAll ();
			pnMissions.gameObject.SetActive(true);
			
			if (pnPause2Game) {
                NGUITools.SetActive(pnPause2Game.gameObject, false);
			}

			if (pnMissions.gameObject.activeSelf) {
        		Singleton<BackButton>.instance.AddAction(BackAll);    
            }

			flagSettings   = false;
            flagChallenges = false;
            flagGacha      = false;
			flagCreditStore = false;
            
            if (OnTopBarElementOpen != null)
            {
                OnTopBarElementOpen(true);
            }
		} else {
			if (pnMissions) {
				pnMissions.gameObject.SetActive(false);
			}
			
			if (pnPause2Game) {
                NGUITools.SetActive(pnPause2Game.gameObject, true);
			}
			    
			Singleton<BackButton>.instance.RemoveAction(BackAll); 
            if (OnTopBarElementOpen != null)
            {
                OnTopBarElementOpen(false);
            }
		}

		flagMissions = !flagMissions;
		UpdateTopBarButtons();
	}
	#endregion

	#region CHALLENGES
	/// <summary>
	/// Same open/close pattern as ShowSettings for pnChallengeMain, without a settings-close event.
	/// </summary>
	public void ShowChallenges () {
		if (!flagChallenges) {
			Singleton<ManagerRoulette>.instance.CloseRoulette();
			HideAll ();
			pnChallengeMain.gameObject.SetActive (true);
			
			if (pnPause2Game) {
                NGUITools.SetActive(pnPause2Game.gameObject, false);
			}

			if (pnChallengeMain.gameObject.activeSelf) {
                Singleton<BackButton>.instance.AddAction(BackAll);    
            }

			flagSettings   = false;
            flagMissions   = false;
            flagGacha      = false;
			flagCreditStore = false;
            if (OnTopBarElementOpen != null)
            {
                OnTopBarElementOpen(true);
            }
		} else {
			pnChallengeMain.gameObject.SetActive(false);
			
			if (pnPause2Game) {
                NGUITools.SetActive(pnPause2Game.gameObject, true);
			}
			    
			Singleton<BackButton>.instance.RemoveAction(BackAll);
			if (OnTopBarElementOpen != null)
			{
				OnTopBarElementOpen(false);
			}
		}

		flagChallenges = !flagChallenges;
		UpdateTopBarButtons();
	}
	#endregion

	#region  Credit store
    /// <summary>
    /// Unlike the other sections, this closes the roulette and calls HideAll in both cases, so
    /// closing the store also closes any credit store popup. Opening loads the store, registers
    /// BackAll and logs a top-bar IAP store access. Closing calls CloseCreditStore and removes
    /// BackAll. The other four flags are cleared either way.
    /// </summary>
    public void OpenCreditStore() {
        Singleton<ManagerRoulette>.instance.CloseRoulette();
        HideAll();
		
        // HideAll does not touch flagCreditStore, so the flag still holds the state from before
        // the click.
        if (!flagCreditStore) {
            if (pnPause2Game) {
                NGUITools.SetActive(pnPause2Game.gameObject, false);
            }

            flagCreditStore = true;
            Singleton<ManagerCreditStore>.instance.LoadCreditStore();
			Singleton<BackButton>.instance.AddAction(BackAll);
            Singleton<ManagerAnalitycs>.instance.IAPStoreAccess(Analitycs_ACCESS_ATRIBUTION_TYPE.TOP_BAR);
            if (OnTopBarElementOpen != null)
            {
                OnTopBarElementOpen(true);
            }
		} else {
			flagCreditStore = false;
            Singleton<ManagerCreditStore>.instance.CloseCreditStore();
			Singleton<BackButton>.instance.RemoveAction(BackAll); 
            if (OnTopBarElementOpen != null)
            {
                OnTopBarElementOpen(false);
            }
        }

		flagGacha      = false;
        flagSettings   = false;
        flagChallenges = false;
        flagMissions   = false;
        
		UpdateTopBarButtons();
	}

	#endregion

	#region BACK BUTTON
	/// <summary>
	/// Runs the back action and then clears every flag, whatever that action did. Nothing happens
	/// if the BackButton singleton no longer exists.
	/// </summary>
	public void BackButtonClick() {
		if (Singleton<BackButton>.instance) {
			Singleton<BackButton>.instance.ExecuteBackButtonAction();
			ResetFlags();
		}
	}
	#endregion

	#region LEADERBOARDS
	public void ShowLeaderBoards() {
		Singleton<ManagerSocial>.instance.ShowLeaderboardUI();
	}
	#endregion

	#region  Back button
    /// <summary>
    /// When the button is hidden, every pending back action is dropped, including a BackAll
    /// registered by an open section.
    /// </summary>
    public void ShowHideBackbutton(bool show) {
		NGUITools.SetActive(wdBackButton.gameObject, show);
        // si no se muestra el backbutton limpiamos la lista de acciones
		if (!show) {
			Singleton<BackButton>.instance.Clear();
		}
	}
	#endregion

#region GACHA
	/// <summary>
	/// Launches the gacha directly, with no HideAll, no BackAll registration and no change to
	/// flagGacha, so the top bar still shows the gacha as closed.
	/// </summary>
	public void GoToGacha() {
        Singleton<ManagerGacha>.instance.LaunchGacha();
    }

#endregion

	/// <summary>
	/// Both mission events recompute the dot from MissionsManager for all missions, not from the
	/// slot passed in.
	/// </summary>
	private void OnMissionSlotTimeOut(MissionSlot slot)
    {
		NGUITools.SetActive(wdMissionsNotification.gameObject, Singleton<MissionsManager> .instance.MissionReadyToClaim ());
	}

    private void OnMissionSlotComplete (MissionSlot slot)
    {
		NGUITools.SetActive(wdMissionsNotification.gameObject, Singleton<MissionsManager> .instance.MissionReadyToClaim ());
	}

	#region  TESTINT PANEL
	/// <summary>
	/// Each testing toggle flips its panel's visibility and its own flag together.
	/// </summary>
	public void OpenTestingPanel() {
		NGUITools.SetActive(pnTesting.gameObject, !testingFlag);
		testingFlag = !testingFlag;
	}

	public void OpenTestingChallenges() {
		NGUITools.SetActive(pnTestingChallenges.gameObject, !testingChallenges);
		testingChallenges = !testingChallenges;
	}

	public void OpenTestingMission() {
		NGUITools.SetActive(pnTestingMission.gameObject, !testingMission);
		testingMission = !testingMission;
	}
	#endregion

	#region Notifications
	/// <summary>
	/// The null check makes events that arrive while the widget is unassigned or destroyed do
	/// nothing.
	/// </summary>
	void EnableGachaNotification() {
		if (wdGachaNotification) {
			NGUITools.SetActive(wdGachaNotification.gameObject, true);
		}
	}

	void DisableGachaNotification() {
		if (wdGachaNotification) {
			NGUITools.SetActive(wdGachaNotification.gameObject, false);
		}
	}

	/// <summary>
	/// Lets other code set the missions dot directly, outside the mission slot events.
	/// </summary>
	public void UpdateMissionsNotification(bool ready) {
		NGUITools.SetActive(wdMissionsNotification.gameObject, ready);
	}
	#endregion

	#region DELEGATES

	/// <summary>
	/// Signatures of the static events: isOpen is true when a section opens and false when sections
	/// close.
	/// </summary>
	public delegate void PnSettingCloseCalBack();
    public delegate void TopBarElementOpenCalBack(bool isOpen);
    #endregion
}
