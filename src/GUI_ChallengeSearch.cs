/*
 * Connects a search challenge manager to its GUIPnSearch panel. StartChallenge shows the panel
 * with its minimum score and starts the manager. Destruction scores and the chronometer pass
 * through unchanged. The result and exit paths call TimeUP on the panel first and then use the
 * shared challenge controller.
 */
using UnityEngine;

public class GUI_ChallengeSearch : MonoBehaviour
{	
	[Header("Challenge")]
	public UIPanel pnSearch;
	public GUIPnSearch gUIPnSearch;
	
	[Header("Externas")]
	public GUI_ChallengeController guiChallangeController;
	[HideInInspector]
	public SearchChallenge managerSearch;
	
	/// <summary>
	/// managerSearch must be set before this call, because its configuration supplies the minimum
	/// points.
	/// </summary>
	public void StartChallenge()
	{
		//for force back button enable
		Singleton<BackButton>.instance.enabled = true;

		guiChallangeController.pnCountDown.gameObject.SetActive (false);
		pnSearch.gameObject.SetActive (true);
		
		gUIPnSearch.SetMinimunScore (managerSearch.challengeInfo.configurationInfo.minimunPoints);
		
		guiChallangeController.ShowHud (true);
		managerSearch.StartChallenge ();
	}
	
	/// <summary>
	/// TimeUP runs before either branch so the panel's timers stop in both outcomes.
	/// </summary>
	public void ShowResultPanel(ScoreSearchChallengeInfo score, bool sucess)
	{
		gUIPnSearch.TimeUP ();

		if(sucess)
		{
			pnSearch.gameObject.SetActive(false);
			guiChallangeController.guiPnChallengeFinish_win.SetValuesForChallengeCompleted(score, managerSearch.challengeInfo.scoreInfo);
			guiChallangeController.ShowHud(false);
			Singleton<ManagerThimblerig>.instance.LaunchThimblerig();
		}
		else
		{
			pnSearch.gameObject.SetActive(false);
			guiChallangeController.guiPnChallengeFinish_lose.SetValuesForChallengeFailed(score, managerSearch.challengeInfo.scoreInfo);
			guiChallangeController.pnChallengeLose.gameObject.SetActive(true);
			guiChallangeController.ShowHud(false);
		}
	}
	
	public void ExitChallenge()
	{
		gUIPnSearch.TimeUP ();
		guiChallangeController.ShowHud (false);
		
		// The exit and destroy happen only with an assigned manager.
		if (managerSearch!=null)
		{
			managerSearch.ExitChallenge(false);
			Destroy(gameObject);
		}
	}

	public void UpdateDestructionScore(float points)
	{
		// Unlike the gymkhana version, the points are passed on unrounded.
		gUIPnSearch.RecordDestructionStunt (points);
	}
	
	public void RegisterDestructionScore(float points)
	{
		// The panel's active state is left unchanged here.
		gUIPnSearch.RegisterDestructionStunt (points);
	}

	public void UpdateChronometer(float seconds)
	{
		gUIPnSearch.UpdateChronometer (seconds);
	}

}
