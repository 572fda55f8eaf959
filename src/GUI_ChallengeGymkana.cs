/*
 * Bridges a gymkhana challenge manager and its HUD panel. StartChallenge swaps the countdown for
 * the gymkhana panel and then starts the manager. During play, UpdateXScore calls round the points
 * and add them to a stunt row, and RegisterXScore calls start that row's removal timer.
 * ShowResultPanel and ExitChallenge stop the panel's timers and then hand control to the shared
 * challenge controller's finish panels, or destroy this object.
 */
using UnityEngine;

public class GUI_ChallengeGymkana : MonoBehaviour {

	[Header("Panel Challenge")]
	public UIPanel pnGymkana;
	public GUIPnGhymkhana gUIPnGhymkhana;

	[Header("Externas")]
	public GUI_ChallengeController guiChallangeController;
	[HideInInspector]
	public GymkhanaChallenge managerGymkhana;

	/// <summary>
	/// managerGymkhana must be assigned before this call. The HUD is set up first, and the manager
	/// is started last.
	/// </summary>
	public void StartChallenge()
	{
		//for force back button enable
		Singleton<BackButton>.instance.enabled = true;

		guiChallangeController.pnCountDown.gameObject.SetActive (false);
		pnGymkana.gameObject.SetActive (true);
		
		gUIPnGhymkhana.SetMinimunScore (managerGymkhana.challengeInfo.configurationInfo.minimunPoints);
		
		guiChallangeController.ShowHud (true);
		managerGymkhana.StartChallenge ();
	}
	
	public void ShowResultPanel(ScoreGymkhanaChallengeInfo score, bool sucess)
	{
		// Stopping the row timers first keeps them from hiding rows after the result is shown.
		gUIPnGhymkhana.TimeUP ();

		// Success fills the win panel and launches the thimblerig; failure fills the lose panel
		// and also activates pnChallengeLose.
		if(sucess)
		{
			pnGymkana.gameObject.SetActive(false);
			guiChallangeController.guiPnChallengeFinish_win.SetValuesForChallengeCompleted(score, managerGymkhana.challengeInfo.scoreInfo);
			guiChallangeController.ShowHud(false);
			Singleton<ManagerThimblerig>.instance.LaunchThimblerig();
		}
		else
		{
			pnGymkana.gameObject.SetActive(false);
			guiChallangeController.guiPnChallengeFinish_lose.SetValuesForChallengeFailed(score,managerGymkhana.challengeInfo.scoreInfo);
			guiChallangeController.pnChallengeLose.gameObject.SetActive(true);
			guiChallangeController.ShowHud(false);
		}
	}

	public void ExitChallenge()
	{
		gUIPnGhymkhana.TimeUP ();
		guiChallangeController.ShowHud (false);

		// The manager exit and self-destroy happen only when a manager was assigned; the HUD is
		// hidden either way.
		if (managerGymkhana!=null)
		{
			managerGymkhana.ExitChallenge(false);
			Destroy(gameObject);
		}
	}

	public void UpdateDriftScore(float points)
	{
		// Mathf.RoundToInt rounds to the nearest integer, and exact halves go to the even one. For
		// example, 12.6 becomes 13 and 2.5 becomes 2, so the row totals stay whole numbers.
		points = Mathf.RoundToInt (points);
		gUIPnGhymkhana.RecordDriftStunt (points);
	}
	
	public void UpdateJumpScore(float points)
	{
		points = Mathf.RoundToInt (points);
		gUIPnGhymkhana.RecordJumpStunt (points);
	}
	
	public void UpdateSpeedScore(float points)
	{
		points = Mathf.RoundToInt (points);
		gUIPnGhymkhana.RecordSpeedStunt (points);
	}
	
	public void UpdateScratchScore(float points)
	{
		points = Mathf.RoundToInt (points);
		gUIPnGhymkhana.RecordScratchStunt (points);
	}
	
	public void UpdateDestructionScore(float points)
	{
		points = Mathf.RoundToInt (points);
		gUIPnGhymkhana.RecordDestructionStunt (points);
	}
	
	public void UpdateSpinScore(float points)
	{
		points = Mathf.RoundToInt (points);
		gUIPnGhymkhana.RecordSpinStunt (points);
	}
	
	public void RegisterDriftScore(float points)
	{		
		// StartCoroutine fails on an inactive GameObject, so the panel is activated before its
		// removal timer starts.
		gUIPnGhymkhana.gameObject.SetActive (true);
		gUIPnGhymkhana.RegisterDriftStunt (points);
	}
	
	public void RegisterJumpScore(float points)
	{
		gUIPnGhymkhana.gameObject.SetActive (true);
		gUIPnGhymkhana.RegisterJumpStunt (points);
	}
	
	public void RegisterSpeedScore(float points)
	{
		gUIPnGhymkhana.gameObject.SetActive (true);
		gUIPnGhymkhana.RegisterSpeedStunt (points);
	}
	
	public void RegisterScratchScore(float points)
	{
		gUIPnGhymkhana.gameObject.SetActive (true);
		gUIPnGhymkhana.RegisterScratchStunt (points);
	}
	
	public void RegisterDestructionScore(float points)
	{
		gUIPnGhymkhana.gameObject.SetActive (true);
		gUIPnGhymkhana.RegisterDestructionStunt (points);
	}
	
	public void RegisterSpinScore(float points)
	{
		gUIPnGhymkhana.gameObject.SetActive (true);
		gUIPnGhymkhana.RegisterSpinStunt (points);
	}
	
	public void UpdateChronometer(float seconds)
	{
		gUIPnGhymkhana.UpdateChronometer (seconds);
	}
	
	public void UpdateScores(float totalPoints, float partialPoints, float multiplier)
	{
		// The cast truncates, so a multiplier of 2.9 shows as 2.
		gUIPnGhymkhana.UpdateMainScores (totalPoints, partialPoints, (int)multiplier);
	}

}
