/*
 * Checks internet through ManagerTime on each enable and keeps ManagerRoulette's player-progress
 * flag true only while this panel is enabled. It can also switch the linked progress widget to its
 * exploration view.
 */
using UnityEngine;

public class GUIPnPlayerProgress : MonoBehaviour {

	public GUIWdProgress guiWdProgress;

	void OnEnable(){
    Singleton<ManagerTime>.instance.CheckInternetPopup();
		Singleton<ManagerRoulette>.instance.isPlayerProgressOpened = true;
	}
	
	void OnDisable(){
		if (Singleton<ManagerRoulette>.instance != null){
			Singleton<ManagerRoulette>.instance.isPlayerProgressOpened = false;
		}
	}

  public void OpenExplorationProgress()
  {
    guiWdProgress.ShowExplorationProgress();
  }
}
