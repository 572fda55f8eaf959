using UnityEngine;

// The player's own marker on the map: in the game it follows the car (TargetMap), elsewhere it sits at the current point of interest.
public class MyPosition : MonoBehaviour
{
	public void Init()
	{
		Blip1 blip = GetComponent<Blip1>();
		MainScene scene = ManagerScenes.instance.GetCurrentMainScene();
		if(scene == MainScene.GAME && Scene2GameLogic.instance)
		{
			blip.target = Scene2GameLogic.instance.targetMap.transform;
			return;
		}
		POIInfo poi = scene == MainScene.MAIN_MENU ? ManagerPOIInfo.instance.poisGarage : ManagerCarLoader.instance.currentPOIInfo;
		blip.target = null;
		blip.position = poi.spawnPoint;
	}
}
