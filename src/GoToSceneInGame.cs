/*
 * When a collider first enters this trigger, it reads the POI info for the target scene from a
 * sibling component, records the spawn point with the car loader and loads that main scene.
 * alreadyTriggered makes every later entry do nothing.
 */
using UnityEngine;

/// <summary>
/// Ir a escena dentro del juego sin escenas
/// </summary>
public class GoToSceneInGame : MonoBehaviour {
	public MainScene mainScene;
	public Transform spawnPointReference;
	
	POIInfo poiInfo;
	
	bool alreadyTriggered;
	
	private void OnTriggerEnter(Collider other) {
		if(alreadyTriggered) { return; }
		alreadyTriggered = true;
				
		if(mainScene == MainScene.CAR_STORE) {
			poiInfo = GetComponent<POICarStore>().poiInfo;
		}
		
		if(mainScene == MainScene.MAIN_MENU) {
			Singleton<ManagerScenes>.instance.goToTierView = true;
			poiInfo = GetComponent<POIGarage>().poiInfo;
		}
		
		if(mainScene == MainScene.WORKSHOP) {
			poiInfo = GetComponent<POIWorkshop>().poiInfo;
			
			// Only these two ids select a workshop entry, index 0 or 1 of the map's list; any
			// other id leaves poisWorkshop as it was.
			switch(poiInfo.id) {
				case "POI_WORKSHOP_1": Singleton<ManagerPOIInfo>.instance.poisWorkshop = Singleton<ManagerPOIInfo>.instance.poisMap.poisWorkshopInfo[0]; break;
				case "POI_WORKSHOP_2": Singleton<ManagerPOIInfo>.instance.poisWorkshop = Singleton<ManagerPOIInfo>.instance.poisMap.poisWorkshopInfo[1]; break;
			}
		}	
		
		Singleton<ManagerCarLoader>.instance.SetSpawnPoint(spawnPointReference.position, poiInfo, spawnPointReference.rotation);
		Singleton<ManagerScenes>.instance.LoadMainScene(mainScene, true);				
	}
}
