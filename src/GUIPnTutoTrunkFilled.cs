/*
 * Tutorial popup for a full car trunk. While it is enabled it clears the back-button actions and
 * pauses the game, and it shows the trunk's amount over its size. Claiming sets the trunk tutorial
 * flag, opens the trunk game popup and destroys this popup.
 */
using UnityEngine;

public class GUIPnTutoTrunkFilled : MonoBehaviour 
{
	public UILabel lbAmount;
	UIPanel trungGamePopUp;

	void OnEnable()
	{
		Singleton<BackButton>.instance.Clear();
		Scene2GameLogic.instance.Pause ();
	}

	void Start ()
	{
		// A GUIWdCarTrunkGame must exist in the scene; its popup is cached here so
		// TutoClaimTrunkButton can open it.
		trungGamePopUp = FindObjectOfType<GUIWdCarTrunkGame>().trungGamePopUp;

		lbAmount.text = Singleton<ManagerCarLoader> .instance.selectedCarInfo.carTrunkChronometer.amount + "/" + Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.trunk.size;

		Singleton<GUIAudioController>.instance.PlayAudioClip (GUIAudioClip.notification);
	}

	public void TutoClaimTrunkButton()
	{
		Singleton<ManagerTutorial>.instance.carTrunk = true;
		NGUITools.SetActive (trungGamePopUp.gameObject, true);
		Destroy (this.gameObject);
	}

}
