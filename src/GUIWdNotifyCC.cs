/*
 * A popup that closes on Cancel or back; GoToRoulette closes it and then launches the roulette.
 * The back action is removed in OnDestroy.
 */
using UnityEngine;

public class GUIWdNotifyCC : MonoBehaviour {
	
	void OnEnable(){
		Singleton<BackButton>.instance.AddAction(Cancel);
	}

	void OnDestroy(){
		Singleton<BackButton>.instance.RemoveAction(Cancel);
	}
				
	public void Cancel() {
		Destroy (this.gameObject);
	}

	public void GoToRoulette() {
		Cancel();
		Singleton<ManagerRoulette>.instance.LaunchRoulette();
	}

}
