/*
 * Runs the sprint challenge HUD: two chronometer labels, an optional waypoint arrow, and a grid of
 * sector time rows where only the newest row keeps its prefab colors. StartChallenge sets up the
 * panel and starts the SprintChallenge manager. The manager then feeds times, sector entries and
 * arrow targets, and finally calls ShowResultPanel. Disabling the object hides the ad banner.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUI_ChallengeSprint : MonoBehaviour {

	[Header("Sprint")]
	public UIPanel pnSprint;
	public UILabel labelChronometer;
	public UILabel labelChronometerTotalTime;

	public Transform wgArrow;
	public Arrow arrowBehaviour;

	public GameObject partialSpeedEntry;
	public List<Gui_SprintPartialTimeEntry> PartialSpeedEntryList;
	public UIGrid partialSpeedGrid;

	[Header("Externas")]
	public GUI_ChallengeController guiChallangeController;
	[HideInInspector]
	public SprintChallenge managerSprint;

	/// <summary>
	/// The most recently added row, kept so its background can be dimmed when the next one arrives.
	/// </summary>
	private GameObject lastEntry;
	
	public void StartChallenge()
	{
		//for force back button enable
		Singleton<BackButton>.instance.enabled = true;

		guiChallangeController.pnCountDown.gameObject.SetActive (false);
		pnSprint.gameObject.SetActive (true);


		// The arrow is shown only in enclosure mode and starts from the main camera transform.
		if(managerSprint.challengeInfo.configurationInfo.enclosure)
		{
			arrowBehaviour.SetFromTransform(Camera.main.transform);
			wgArrow.gameObject.SetActive(true);
		}
		else
		{
			wgArrow.gameObject.SetActive(false);
		}
		
		guiChallangeController.ShowHud (true);
		managerSprint.StartChallenge ();
	}
	
	public void UpdateChronometer(float seconds)
	{
		// This method writes the total-time label; UpdateChronometerTotalTime writes the other
		// one.
		labelChronometerTotalTime.text = Converter.SecondsToRaceTime(seconds, true);
	}
	
	public void UpdateChronometerTotalTime(float seconds)
	{
		
		labelChronometer.text = Converter.SecondsToRaceTime(seconds, true);
	}
	
	/// <summary>
	/// Each sector adds a row, and all earlier rows end up recolored, so the newest stands out.
	/// </summary>
	public void InsertEntryTime(int number, float speed)
	{
		//Primero restablecemos el color de fondo del anterior
		if (lastEntry) {
			GUIWdSprintTrack lastEntrySetUp = lastEntry.GetComponent<GUIWdSprintTrack> ();
			UISprite spSector = lastEntrySetUp.spSector;
			// Both the time and sector sprites of the previous row get the NegroAlpha color from
			// GUIUtils.
			Color colorBg = Singleton<GUIUtils>.instance.NegroAlpha;
			lastEntrySetUp.spTime.color = colorBg; 
			spSector.color = colorBg;
		}

		GameObject go = GameObject.Instantiate (partialSpeedEntry) as GameObject;
		// The position and scale are reset after reparenting so the grid decides the layout.
		go.transform.parent = partialSpeedGrid.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;

		string sectorString;
			// The sector number becomes the row name, for example 3 becomes "3".
			sectorString = number.ToString ();

		// The float passed as speed is shown as a race time; zero or less shows the placeholder.
		go.GetComponent<GUIWdSprintTrack> ().UpdateSpeedLabel (sectorString, speed);
		lastEntry = go;
		partialSpeedGrid.Reposition ();
	}

	public void ShowResultPanel(ScoreSprintChallengeInfo score, bool sucess)
	{
		// Success fills the win panel and launches the thimblerig, and failure fills and shows the
		// lose panel; both hide the sprint panel and the HUD.
		if(sucess)
		{
			pnSprint.gameObject.SetActive(false);
			guiChallangeController.guiPnChallengeFinish_win.SetValuesForChallengeCompleted(score, managerSprint.challengeInfo.scoreInfo);
			guiChallangeController.ShowHud(false);
			Singleton<ManagerThimblerig>.instance.LaunchThimblerig();
		}
		else
		{
			pnSprint.gameObject.SetActive(false);
			guiChallangeController.guiPnChallengeFinish_lose.SetValuesForChallengeFailed(score,managerSprint.challengeInfo.scoreInfo);
			guiChallangeController.pnChallengeLose.gameObject.SetActive(true);
			guiChallangeController.ShowHud(false);
		}
	}


	public void SetNextWayPointForArrow(Transform tr)
	{
		// Outside enclosure mode the arrow keeps no target.
		if(managerSprint.challengeInfo.configurationInfo.enclosure)
		{
			arrowBehaviour.SetToTransform(tr);
		}
	}

	void OnDisable()
	{
		// The banner is hidden whenever this HUD object is disabled or destroyed.
		Singleton<ManagerAds>.instance.HideAdBanner ();
	}


}
