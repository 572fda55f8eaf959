/*
 * Singleton holding the POI map plus the current workshop and garage, both reset to the first
 * entries on enable.
 */
using UnityEngine;

public class ManagerPOIInfo : Singleton <ManagerPOIInfo>
{
	//current
    public POIsMap poisMap;
	public POIWorkshopInfo poisWorkshop;
	public POIGarageInfo poisGarage;

	void OnEnable ()
	{
		poisWorkshop = poisMap.poisWorkshopInfo[0];
		poisGarage = poisMap.poisGarageInfo[0];
	}

	public POIChallengeInfo GetBlipChallenge(ChallengeInfo challengeInfo)
	{
		// Null when no challenge POI has the same cluster.
		return System.Array.Find<POIChallengeInfo>(poisMap.poisChallengeInfo.ToArray(), x => x.cluster == challengeInfo.cluster);
	}
}
