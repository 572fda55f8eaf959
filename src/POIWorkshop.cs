using UnityEngine;

// Workshop door in the game world: the point of interest that GoToSceneInGame travels to.
public class POIWorkshop : MonoBehaviour
{
	public POIWorkshopInfo poiInfo;
}
