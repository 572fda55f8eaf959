/*
 * Holds the map's blips, looks one up by POI id, and refreshes every challenge blip whenever the
 * available challenges are reloaded.
 */
using UnityEngine;

public class BlipsControllerMap : MonoBehaviour 
{
	public BlipInfo[] blipsInfo;
	public BlipInfoGasStation[] blipsGasStation;

	public BlipInfo garageInfo;

	void OnEnable()
	{
		ManagerChallengeChronometer.OnChallengesAvailableReload += OnChallengesAvailableReload;
	}
	
	void OnDisable()
	{
		ManagerChallengeChronometer.OnChallengesAvailableReload -= OnChallengesAvailableReload;
	}

	public BlipInfo FindBlipInfoByPOIId(string poiId)
	{
		// Returns the first match in array order, or null; blips without POI data are skipped.
		BlipInfo result = System.Array.Find<BlipInfo>(blipsInfo, x => x.GetPOIInfo() != null && x.GetPOIInfo().id == poiId);
		return result;
	}
	
	public BlipInfo GetCurrenBlipInfoPosition()
	{
		BlipInfo currentBlip = FindBlipInfoByPOIId(ManagerCarLoader.instance.currentPOIInfo.id );
		return currentBlip;
	}

	private void OnGasStationCollected(string id)
	{
	}

	private void OnChallengesAvailableReload()
	{
		// The exact type test leaves out subclasses of BlipChallengeInfo.
		BlipInfo[] challenges = System.Array.FindAll<BlipInfo>(blipsInfo, x => x.GetType() == typeof(BlipChallengeInfo));
		
		for(int i = 0, c = challenges.Length; i < c; i++)
		{
			((BlipChallengeInfo)challenges[i]).UpdateGUI();
		}
	}
}
