// Point of interest of a challenge zone; a negative cluster means no challenge. Type and id are copied from the cluster's available challenge.
[System.Serializable]
public class POIChallengeInfo : POIInfo
{
	public int cluster;
	public ChallengeType challengeType;
	public int challengeID;
}
