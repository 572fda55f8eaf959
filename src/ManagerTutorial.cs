/*
 * Singleton that decides when the one-time tutorial messages appear. It reacts to trunk-full,
 * scene-loaded and currency-balance events and to car selection in the main menu. The four steps
 * are collected into a list on enable, so Save and Load handle them together. A trigger launches a
 * step only while that step is not complete. The trunk and upgrade messages are marked complete
 * right after launching, so each shows once. The in-game message is completed by its own panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class ManagerTutorial : Singleton<ManagerTutorial>
{
	public bool isTutorial;
	public int indexTipsLoadingScene;
	public bool carTrunk;


	[Header ("Mensajes tutorial")]
	public TutorialStepInfoMessage infoFirstTimeTrunkFullInGame;
	public TutorialStepInfoMessage infoFirstTimeTrunkFullGarage;
	public TutorialStepInfoMessage infoFirstTimeCarUpgradeable;
	public TutorialStepInfoMessage info2GameMessage;

	CarInfo carInfo;
	List<TutorialStep> tutorials = new List<TutorialStep> ();

	void OnEnable ()
	{
		AutoLoad.OnAutoLoadSignal += Load;
		CarTrunkChronometer.OnCarTrunkFull += OnCarTrunkFull;
		ManagerScenes.OnFinishedLoading += OnFinishedLoading;
		BillingEvents.OnCurrencyBalanceChanged += OnCurrencyBalanceChanged;

		// Clearing first keeps a second enable from adding the steps twice; Load then restores
		// each step's saved completion flag.
		tutorials.Clear ();
		tutorials.Add (infoFirstTimeTrunkFullInGame);
		tutorials.Add (infoFirstTimeTrunkFullGarage);
		tutorials.Add (infoFirstTimeCarUpgradeable);
		tutorials.Add (info2GameMessage);
		Load ();
	}

	void OnDisable ()
	{
		AutoLoad.OnAutoLoadSignal -= Load;
		CarTrunkChronometer.OnCarTrunkFull -= OnCarTrunkFull;
		ManagerScenes.OnFinishedLoading -= OnFinishedLoading;
		BillingEvents.OnCurrencyBalanceChanged -= OnCurrencyBalanceChanged;
	}

	/// <summary>
	/// Stores the car so later balance changes can check it again. The trunk-full message takes
	/// priority; the upgrade message is considered only when the trunk condition fails, and both
	/// require the garage to be open with the menu closed.
	/// </summary>
	public void CarSelectedInMainMenu (CarInfo carInfo)
	{
		this.carInfo = carInfo;

		if (carInfo.carTrunkChronometer.IsFull () && !infoFirstTimeTrunkFullGarage.isComplete 
			&& GUIControllerMainMenu.instance != null
			&& GUIControllerMainMenu.instance.isGarageEnable
			&& !GUIControllerMainMenu.instance.isMenuEnable) {

			infoFirstTimeTrunkFullGarage.LaunchStep ();
			infoFirstTimeTrunkFullGarage.Complete ();	
		} else if (carInfo.carProgress.CanUpgrade () && !infoFirstTimeCarUpgradeable.isComplete 
		          && GUIControllerMainMenu.instance != null
		          && GUIControllerMainMenu.instance.isGarageEnable
		          && !GUIControllerMainMenu.instance.isMenuEnable
		          && !ManagerCreditStore.instance.isCreditStoreOpen && GUIControllerMainMenu.instance &&
		          !GUIControllerMainMenu.instance.pnMissionsOpenIsOpen) {

			infoFirstTimeCarUpgradeable.LaunchStep ();
			infoFirstTimeCarUpgradeable.Complete ();
		}
	}

	/// <summary>
	/// Any currency change may make the stored car affordable to upgrade, so the upgrade condition
	/// is checked again.
	/// </summary>
	void OnCurrencyBalanceChanged (CurrencyType currency)
	{
		CheckUpgradeable ();
	}

	/// <summary>
	/// Same upgrade conditions as in CarSelectedInMainMenu, plus a null check because no car may
	/// have been selected yet.
	/// </summary>
	public void CheckUpgradeable()
	{
		if (carInfo != null && carInfo.carProgress.CanUpgrade () 
			&& !infoFirstTimeCarUpgradeable.isComplete 
			&& GUIControllerMainMenu.instance != null
			&& GUIControllerMainMenu.instance.isGarageEnable
			&& !GUIControllerMainMenu.instance.isMenuEnable
			&& !Singleton<ManagerCreditStore>.instance.isCreditStoreOpen 
		    && GUIControllerMainMenu.instance
		    && !GUIControllerMainMenu.instance.pnMissionsOpenIsOpen) {

			infoFirstTimeCarUpgradeable.LaunchStep ();
			infoFirstTimeCarUpgradeable.Complete ();
		}
	}

	/// <summary>
	/// Launches only while the current main scene is GAME.
	/// </summary>
	void OnCarTrunkFull ()
	{
		if (!infoFirstTimeTrunkFullInGame.isComplete && ManagerScenes.instance.GetCurrentMainScene () == MainScene.GAME) {
			infoFirstTimeTrunkFullInGame.LaunchStep ();
			infoFirstTimeTrunkFullInGame.Complete ();
		}
	}

	/// <summary>
	/// Launches only in GAME, outside the map scene and when no challenge is active. The step is
	/// not completed here.
	/// </summary>
	void OnFinishedLoading ()
	{
		if (!info2GameMessage.isComplete && ManagerScenes.instance.GetCurrentMainScene () == MainScene.GAME 
			&& ManagerScenes.instance.GetCurrentAditiveScene () != AdvScene.MAP 
			&& ManagerScenes.instance.challengeInfo == null) {
			info2GameMessage.LaunchStep ();
		}
	}

	/// <summary>
	/// Writes every step's completion flag to player prefs.
	/// </summary>
	public void Save ()
	{
		foreach (TutorialStep tuto in tutorials) {				
			tuto.Save ();		
		}
	}

	public void Load ()
	{
		foreach (TutorialStep tuto in tutorials) {
			tuto.Load ();
		}
	}
}
