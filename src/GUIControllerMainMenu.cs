/*
 * Switches the main menu scene between the menu and garage views, and sends the player into the
 * game scene. Start applies the saved language and initializes the garage car manager. It then
 * either jumps to the garage, when the scene manager has requested car details, or shows the menu.
 * Each view change first calls HideAll, then enables one root, and registers a back-button action
 * with the BackButton singleton. The menu registers the close-application prompt, and the garage
 * registers a return to the menu.
 */
using UnityEngine;

public class GUIControllerMainMenu : MonoBehaviour
{
	public GameObject Menu;		
	public GameObject Garage;	
	public GameObject PersistentElements;

    public UIPanel pnPlayerSettings;
    public UIPanel pnPopUpCloseApplication;
    public UIPanel pnNoInternet;


    private static GUIControllerMainMenu _instance;
    public GarageCarsManager garageCarsManager;

	public bool isGarageEnable
	{
		get{return Garage.activeSelf;}
	}
	public bool isMenuEnable
	{
		get{return Menu.activeSelf;}
	}
	/// <summary>
	/// The first access searches the scene with FindObjectOfType and caches the result. If no such
	/// object exists it returns null, and the next access searches again.
	/// </summary>
	public static GUIControllerMainMenu instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<GUIControllerMainMenu>();
			}
			return _instance;
		}
	}

    [HideInInspector]
    public bool pnMissionsOpenIsOpen=false;



	void Awake()
	{
        // Restores normal game speed in case time was scaled when this scene was loaded, since
        // Unity's time scale carries over between scenes.
        Time.timeScale = 1;
	}
	
	void Start () 
	{
        Localization.language = Singleton<ManagerPlayerSettigns>.instance.language.ToString();

        garageCarsManager.Initialize();
        garageCarsManager.SetCarButtonActive(false);

	


        if (Singleton<ManagerScenes>.instance.goToCarDetails == true)
        {
            // The request flag is cleared before it is acted on, so the shortcut is taken once per
            // request.
            Singleton<ManagerScenes>.instance.goToCarDetails = false;
            CarInfo carInfo = Singleton<ManagerCarInfo>.instance.GetCarInfoById(Singleton<ManagerScenes>.instance.idCarToShow,false);
            GoToGarageShortcut(carInfo);
            return;
        }
        GoToMainMenu();

        
	}
	

	public void RegisterBackButtonAction()
	{
		// Registration is skipped when the BackButton singleton is missing.
		if(Singleton<BackButton>.instance != null )
		{
			Singleton<BackButton>.instance.AddAction (BackButtonAction);
		}
    }
	void BackButtonAction()
	{
        pnPopUpCloseApplication.gameObject.SetActive(true);
	}

    /// <summary>
    /// Only the menu, the garage and player settings are hidden; the close-application and
    /// no-internet panels keep their current state.
    /// </summary>
    void HideAll()
	{
		Menu.SetActive (false);
		Garage.SetActive (false);
        pnPlayerSettings.gameObject.SetActive(false);
	}
	public void GoToGarage()
	{
		HideAll();
		Garage.SetActive (true);
        garageCarsManager.SetCarButtonActive(true);
        garageCarsManager.UpdagetGUI();
		// Pressing back while in the garage returns to the main menu.
		Singleton<BackButton>.instance.AddAction (GoToMainMenu);

	}

	public void GoToGarageShortcut(CarInfo carInfo)
	{	
        GoToGarage();
    }

	public void GoToGame()
	{
        Singleton<ManagerCarLoader>.instance.selectedCarInfo = Singleton<ManagerCarInfo>.instance.cars[0];
		Singleton<ManagerCarLoader>.instance.selectedCarInfo = GUIControllerGarage.instance.GetSelectedCarInfo ();
        // The game scene's spawn point is a fresh point built from the garage POI's spawn position
        // and rotation.
        Singleton<ManagerCarLoader>.instance.lastPointInteractionable = new PointInteractionable();
		Singleton<ManagerCarLoader>.instance.lastPointInteractionable.position=Singleton<ManagerPOIInfo>.instance.poisGarage.spawnPoint;
		Singleton<ManagerCarLoader>.instance.lastPointInteractionable.rotation=Singleton<ManagerPOIInfo>.instance.poisGarage.rotation;

		//limpiar reto
		Singleton<ManagerScenes>.instance.challengeInfo = null;
		Singleton<ManagerScenes>.instance.goToChallenge = false;
		// Reports the game start with the selected car's ID and progress level before the game
		// scene load begins.
		Singleton<ManagerAnalitycs>.instance.StartGame (Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID,Singleton<ManagerCarLoader>.instance.selectedCarInfo.carProgress.level);
		Singleton<ManagerScenes>.instance.LoadMainScene (MainScene.GAME, true);

	}
	public void GoToMainMenu()
	{
        HideAll();
        garageCarsManager.Initialize();
        garageCarsManager.SetCarButtonActive(false);
        Menu.SetActive (true);

	    RegisterBackButtonAction ();
    }

	public void GoToOffer()
	{
		Singleton<ManagerCreditStore>.instance.LoadCreditStore ();		
		Singleton<ManagerAnalitycs>.instance.IAPStoreAccess (Analitycs_ACCESS_ATRIBUTION_TYPE.OFFER_SHOW);
	}
	public void AuxCartas()
	{
		Singleton<ManagerThimblerig>.instance.LaunchThimblerig ();
	}
	public void AuxGacha()
	{
		Singleton<ManagerGacha>.instance.LaunchGacha ();
    }

}
