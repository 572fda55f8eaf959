/*
 * Runs the radar challenge HUD. It shows the chronometer, the minimum average speed, and a running
 * average. It also builds a grid with one entry per measured speed, and shows an optional arrow
 * toward the next waypoint. StartChallenge sets up the panel and then starts the RadarChallenge
 * manager. The manager calls back into InsertEntryTime and SetNextWayPointForArrow during play,
 * and into ShowResultPanel at the end.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUI_ChallengeRadar : MonoBehaviour
{
	[Header("Challenge")]
	public UIPanel pnRadar;
	public UILabel labelChronometer;
	public UILabel minimunScore;
	public UILabel currentAverageSpeed;

	[Header("ARROW")]
	public Transform wgArrow;
	public Arrow arrowBehaviour;

	[Header("Partial Time Entry Prefab")]
	public GameObject partialSpeedEntry;

	[Header("Partial Speed Entry List")]
	public List<Gui_RadarPartialSpeedEntry> entryList;
	public UIGrid partialSpeedGrid;

	[Header("Externas")]
	public GUI_ChallengeController guiChallangeController;
	[HideInInspector]
	public RadarChallenge managerRadar;
	
	public void StartChallenge()
	{
		//for force back button enable
		Singleton<BackButton>.instance.enabled = true;

		guiChallangeController.pnCountDown.gameObject.SetActive (false);
		pnRadar.gameObject.SetActive (true);

		// The arrow is used only in enclosure mode. It is anchored to the main camera, and
		// SetNextWayPointForArrow later gives it a target.
		if(managerRadar.challengeInfo.configurationInfo.enclosure)
		{
			arrowBehaviour.SetFromTransform(Camera.main.transform);
			wgArrow.gameObject.SetActive(true);
		}
		else
		{
			wgArrow.gameObject.SetActive(false);
		}

		// The minimum is shown through Converter.MSToCurrentUnits, as is the current average.
		SetMinimunScore (managerRadar.challengeInfo.configurationInfo.minimunAverageSpeed);

		guiChallangeController.ShowHud (true);
		managerRadar.StartChallenge ();
	}

	public void UpdateChronometer(float seconds)
	{
		labelChronometer.text = Converter.SecondsToRaceTime(seconds, true);
	}

	public void SetMinimunScore(float score)
	{
		minimunScore.text = Converter.MSToCurrentUnits (score, true);
	}

	/// <summary>
	/// Each call adds a new grid entry without removing earlier ones and then refreshes the average
	/// label.
	/// </summary>
	public void InsertEntryTime(int number, float speed)
	{
		GameObject go = GameObject.Instantiate (partialSpeedEntry) as GameObject;
		// Reparenting keeps the world transform, so position and scale are reset to let the grid
		// control the layout.
		go.transform.parent = partialSpeedGrid.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		go.GetComponent<GUIWdRadarPartialScores> ().UpdateSpeedLabel (number, speed);
		partialSpeedGrid.Reposition ();
		UpdateAverateSpeed ();
	}

	public void UpdateAverateSpeed()
	{
		// The average comes from the manager each time; this class keeps no speed history.
		currentAverageSpeed.text = Converter.MSToCurrentUnits(managerRadar.CalculateAverageSpeed(), true);
	}

	/// <summary>
	/// The radar flow stops no panel timers here. Success fills the win panel and launches the
	/// thimblerig, and failure shows and fills the lose panel.
	/// </summary>
	public void ShowResultPanel(ScoreRadarChallengeInfo score, bool sucess)
	{
		if(sucess)
		{
			pnRadar.gameObject.SetActive(false);
			guiChallangeController.guiPnChallengeFinish_win.SetValuesForChallengeCompleted(score, managerRadar.challengeInfo.scoreInfo);
			guiChallangeController.ShowHud(false);
			Singleton<ManagerThimblerig>.instance.LaunchThimblerig();
		}
		else
		{
			pnRadar.gameObject.SetActive(false);
			guiChallangeController.pnChallengeLose.gameObject.SetActive(true);
			guiChallangeController.guiPnChallengeFinish_lose.SetValuesForChallengeFailed(score,managerRadar.challengeInfo.scoreInfo);
			guiChallangeController.ShowHud(false);
		}
	}

	public void SetNextWayPointForArrow(Transform tr)
	{
		// Targets are ignored outside enclosure mode, where the arrow stays hidden.
		if(managerRadar.challengeInfo.configurationInfo.enclosure)
		{
			arrowBehaviour.SetToTransform(tr);
		}
	}

}
