using UnityEngine;

// Garage door in the game world: the point of interest that GoToSceneInGame travels to.
public class POIGarage : MonoBehaviour
{
	public POIGarageInfo poiInfo;
}
