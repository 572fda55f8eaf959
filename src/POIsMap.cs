using UnityEngine;
using System.Collections.Generic;

// The points of interest of the world map, shared by ManagerPOIInfo and ManagerScenes. Workshops in the order POI_WORKSHOP_1, POI_WORKSHOP_2.
public class POIsMap : MonoBehaviour
{
	public List<POIGarageInfo> poisGarageInfo;
	public List<POIWorkshopInfo> poisWorkshopInfo;
	public List<POIChallengeInfo> poisChallengeInfo;
}
