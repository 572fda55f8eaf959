/*
 * Two-panel challenges tutorial. NextStep swaps panel 1 for panel 2. Click restores the pause
 * button, registers the back-button action, resumes the game and hides the window.
 */
using UnityEngine;

public class GUIWdCompleteChallengesTutorial : MonoBehaviour 
{
	GUIControllerGame guiControllerGame;

	[Header("Referencias Panel 1")]
	public UIPanel pnTutorialTrial1;
	public UISprite spCar1;
	public UISprite spCar2;

	[Header("Referencias Panel 2")]
	public UIPanel pnTutorialTrial2;
	public UISprite spCar3;

	void Start()
	{
		guiControllerGame = FindObjectOfType<GUIControllerGame> ();
	}

	void OnEnable() 
	{
		// All three sprites show the selected car's icon, for example ID 3 gives CarIconAlpha_3;
		// this is redone on every enable.
		spCar1.spriteName = spCar2.spriteName = spCar3.spriteName = "CarIconAlpha_" + Singleton<ManagerCarLoader> .instance.selectedCarInfo.ID;
	}

	public void Click ()
	{
		Singleton<BackButton>.instance.AddAction(guiControllerGame.OnClosePauseThirdStepFinished);
		NGUITools.SetActive (guiControllerGame.guiWdHUD.wdPauseButton.gameObject, true);

		Scene2GameLogic.instance.EndPause ();

		gameObject.SetActive (false);
	}

	public void NextStep ()
	{
		NGUITools.SetActive (pnTutorialTrial1.gameObject, false);
		NGUITools.SetActive (pnTutorialTrial2.gameObject, true);
	}
}
