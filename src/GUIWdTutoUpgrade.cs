/*
 * Upgrade tutorial window. The back button stays off from enable until the window is destroyed,
 * and the window offers to buy the next level for the selected car.
 */
using UnityEngine;


public class GUIWdTutoUpgrade : MonoBehaviour {

	CarInfo currentCarInfo;

	void OnEnable(){

		BackButton bb = Singleton<BackButton>.instance;
		bb.enabled = false;

		if(!currentCarInfo) {
			currentCarInfo = Singleton<ManagerCarLoader>.instance.selectedCarInfo;
		}		
		UpdateInfo(currentCarInfo);

		Singleton<GUIAudioController>.instance.PlayAudioClip(GUIAudioClip.notification);

	}

	void OnDestroy()
	{
		BackButton bb = Singleton<BackButton>.instance;
		bb.enabled = true;
	}

	public void UpdateInfo(CarInfo carInfo) {
		this.currentCarInfo = carInfo;	
	}

	public void Upgrade() {
		// The purchase is attempted only if the car is unlocked, is not at high level and the
		// balances cover the prices; otherwise the window simply closes.
		if(currentCarInfo.IsUnlock()  &&
		   !currentCarInfo.carProgress.isHighLevel() &&
		   Singleton<ManagerBilling>.instance.CheckBalances(currentCarInfo.carProgress.progress.prices)) {
			Singleton<ManagerBilling>.instance.Buy(_Upgrade, currentCarInfo.carProgress.progress.prices);
		} else {
			Destroy(this.gameObject);
		}
	}

	/// <summary>
	/// Handed to ManagerBilling.Buy; it raises the car's level and then destroys the window.
	/// </summary>
	void _Upgrade() {
		currentCarInfo.carProgress.IncreaseLevel();
		Destroy(this.gameObject);
	}

}
