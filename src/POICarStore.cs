using UnityEngine;

// Car dealership door in the game world: the point of interest that GoToSceneInGame travels to.
public class POICarStore : MonoBehaviour
{
	public POICarStoreInfo poiInfo;
}
