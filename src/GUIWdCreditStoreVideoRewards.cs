/*
 * Shows the hard currency granted per watched video, formatted with digit grouping.
 */
using UnityEngine;

public class GUIWdCreditStoreVideoRewards : MonoBehaviour {

	public UILabel lbCoins;

	void OnEnable(){
		lbCoins.text = Singleton<EconomyManager>.instance.adsDAO.GetHCToWatchVideo().ToString(
			"N0",
			Singleton<GUIUtils>.instance.ci);
	}

}
