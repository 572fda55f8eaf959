/*
 * Drives the map panel. It picks the first selected blip from the current scene, shows one info
 * widget at a time for the tapped point of interest, toggles the legend, and turns a chosen
 * destination into a scene load. Each Show method first runs HideAll, so only the requested widget
 * stays active and the legend fades out if it was showing. Init must run before BackToGame or
 * CloseBlipInfo rely on selectedBlip. FastTravel reads selectedMainScene and loadChallenge, which
 * GUIWdChallenge and the Show and Hide methods set beforehand.
 */
using UnityEngine;

public class GUIPnMapController : MonoBehaviour {

	//-------------------------------------------------------------------------------------------	
	public GUIWdGasStation wdGasStation;
	//-------------------------------------------------------------------------------------------
	public GUIWdFreeLocation wdFreeLocation;
	//-------------------------------------------------------------------------------------------
	public GUIWdChallenge wdChallenge;
	//-------------------------------------------------------------------------------------------
	public TweenAlpha wdLegendAlfa;
	//-------------------------------------------------------------------------------------------
	public static bool guiOpened =false;
	//-------------------------------------------------------------------------------------------
	public PointInteractionable spawnPoint;
	//-------------------------------------------------------------------------------------------
	public BlipsControllerMap blipsControllerMap;
	//-------------------------------------------------------------------------------------------
	public MainScene selectedMainScene {get;set;}
	//-------------------------------------------------------------------------------------------
	public bool loadChallenge {get;set;}
	//-------------------------------------------------------------------------------------------
	public BlipInfo selectedBlip {get;set;}
	//-------------------------------------------------------------------------------------------
	public BlipInfo previousSelectedBlip {get;set;}
	//-------------------------------------------------------------------------------------------
	public MyPosition myPositionBlip;
	//-------------------------------------------------------------------------------------------
	[Header("GUI References")]
	//-------------------------------------------------------------------------------------------
	public GUIWdTopBar guiWdTopBar;
	//-------------------------------------------------------------------------------------------
	private bool visible;
	//-------------------------------------------------------------------------------------------
	
	void OnDisable()
	{
		// When the map was opened from the radar, game time goes back to normal speed and the flag
		// is cleared, so a later disable doesn't repeat it.
		if(Scene2GameLogic.instance && Scene2GameLogic.instance.mapFromRadar)
		{
			Time.timeScale = 1f;
			Scene2GameLogic.instance.mapFromRadar = false;
		}
	}

	//---------------------------------------------
	void OnEnable()
	{
		// mapOpen stays true while this object is only disabled; OnDestroy alone clears it.
		ManagerScenes.instance.mapOpen = true;
	}

	//---------------------------------------------
	void OnDestroy()
	{
		// Checked for null because OnDestroy can run when the scene manager instance no longer
		// exists.
		if(ManagerScenes.instance != null)
		{
			ManagerScenes.instance.mapOpen = false;
		}
	}

	//---------------------------------------------

	public void Init()
	{
		// After every Init, firstTimeMap is true whatever it was before.
		if(!ManagerSocial.instance.firstTimeMap)
		{
			ManagerSocial.instance.firstTimeMap = true;
		}
		
		// In the GAME scene the selection is left as it is. From the main menu both selections
		// start on the garage blip; from any other scene both start on the current POI's blip,
		// looked up by its id.
		if(ManagerScenes.instance.GetCurrentMainScene() != MainScene.GAME)
		{
			if(ManagerScenes.instance.GetCurrentMainScene() == MainScene.MAIN_MENU)
			{
				selectedBlip = blipsControllerMap.garageInfo;
				previousSelectedBlip = blipsControllerMap.garageInfo;
			}
			else
			{
				selectedBlip = blipsControllerMap.FindBlipInfoByPOIId(  ManagerCarLoader.instance.currentPOIInfo.id);

				previousSelectedBlip = blipsControllerMap.FindBlipInfoByPOIId(  ManagerCarLoader.instance.currentPOIInfo.id);
			}
		}
		// Gives the top bar a back-reference before the position marker is initialised.
		guiWdTopBar.guiPnMapController = this;
		
		myPositionBlip.Init();
	}

	//---------------------------------------------

	void OnAuthenticateResult(bool success)
	{
		ManagerSocial.instance.firstTimeMap = true;
	}

	//---------------------------------------------
	public void HideAll()
	{
		// ShowLegend toggles, so calling it while the legend is visible fades it out and sets
		// visible to false.
		if(visible)
		{
			ShowLegend();
		}

		wdGasStation.gameObject.SetActive(false);
		wdFreeLocation.gameObject.SetActive(false);
		wdChallenge.gameObject.SetActive(false);

		guiOpened = false;
		
		// Resetting here means only ShowChallengeInfo, which sets it after its own HideAll call,
		// leaves FastTravel on the challenge path.
		loadChallenge =false;

		ManagerScenes.instance.ClearShortcuts();
	}

	public void ShowGasStationInfo(POIGasStationInfo poiInfo, PointInteractionable spawnPoint)
	{
		HideAll();

		wdGasStation.gameObject.SetActive(true);
		guiOpened = true;	
		this.spawnPoint = spawnPoint ;
	}
	
	public void ShowChallengeInfo(POIChallengeInfo poiInfo)
	{
		HideAll();


		wdChallenge.gameObject.SetActive(true);
		wdChallenge.UpdateGUI(poiInfo);
		
		guiOpened = true;
		
		loadChallenge = true;


	}

	//-------------------------------------------------------------------------------------------
	
	public void ShowGarageInfo(POIGarageInfo poiInfo)
	{
		HideAll();
		
		wdFreeLocation.gameObject.SetActive(true);
		wdFreeLocation.UpdateGUIGarage(poiInfo);
		
		guiOpened = true;

	}
	
	public void ShowWorkshopInfo(POIWorkshopInfo poiInfo)
	{
		HideAll();
		
		wdFreeLocation.gameObject.SetActive(true);
		wdFreeLocation.UpdateGUIWorkshop(poiInfo);
		
		guiOpened = true;
		
	}
	//-------------------------------------------------------------------------------------------
	public void CloseBlipInfo()
	{
		// Restores the earlier selection and clears the backup, so two calls in a row leave
		// selectedBlip null.
		selectedBlip = previousSelectedBlip;
		previousSelectedBlip = null;
	}
	//-------------------------------------------------------------------------------------------
	public void FastTravel()
	{
		// NONE means no scene was chosen, and the player goes back into the game at the selected
		// blip. MAIN_MENU goes to the garage with the selected car and returns before
		// LoadMainScene. GAME either flags a challenge start, when loadChallenge was set by
		// ShowChallengeInfo, or reports a normal game start with the car's id and level, and then
		// loads GAME. Any other scene is loaded directly.
		if(selectedMainScene != MainScene.NONE)
			{
			if(selectedMainScene == MainScene.MAIN_MENU)
				{
					ManagerScenes.instance.GoToGarage(ManagerCarLoader.instance.selectedCarInfo);
					return;
				}
			else if(selectedMainScene == MainScene.GAME)
			{
				if(loadChallenge)
				{
					ManagerScenes.instance.goToChallenge =true;
				}
				else
				{
					ManagerAnalitycs.instance.StartGame(ManagerCarLoader.instance.selectedCarInfo.ID, ManagerCarLoader.instance.selectedCarInfo.carProgress.level);
				}
			}
				
			ManagerScenes.instance.LoadMainScene(selectedMainScene);

		}
		else
		{
			BackToGame();
		}

	}

	//-------------------------------------------------------------------------------------------
	public void BackToGame()
	{
		// selectedBlip must be set, for example by Init. Its POI supplies the spawn position, POI
		// and rotation that are stored before the GAME scene loads.
		POIInfo pOIInfo = selectedBlip.GetPOIInfo();

		ManagerCarLoader.instance.SetSpawnPoint(pOIInfo.spawnPoint, pOIInfo, pOIInfo.rotation);

		ManagerScenes.instance.LoadMainScene(MainScene.GAME);
	}	
	
	//-------------------------------------------------------------------------------------------

	public void ShowLegend()
	{
		// visible records which way the alpha tween last played, so each call switches between
		// fading in and fading out.
		if(!visible)
		{
			wdLegendAlfa.PlayForward();
			visible=true;
		}
		else
		{
			wdLegendAlfa.PlayReverse();
			visible=false;

		}
	}
}
