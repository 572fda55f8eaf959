/*
 * Workshop blip: a click while no top bar element is open shows the workshop panel, sets the car
 * spawn point and records the selection.
 */
using UnityEngine;


public class BlipWorkshopInfo : BlipInfo 
{
    public POIWorkshopInfo poiInfo;
	
	//variable para bloquear la interaccion con el mapa cuando mostramos cualquier tipo de pantalla.
	private bool lockMap;
	
	void OnEnable()
	{
		GUIWdTopBar.OnTopBarElementOpen += OnTopBarElementOpen;
	}
	
	void OnDisable()
	{
		GUIWdTopBar.OnTopBarElementOpen -= OnTopBarElementOpen;
	}
	
	private void OnTopBarElementOpen(bool isOpen)
	{
		lockMap = isOpen;
	}
	
	public override void Click()
	{
		if(lockMap)
		{
			return;
		}

		guiPnMapController.ShowWorkshopInfo(poiInfo);
		ManagerCarLoader.instance.SetSpawnPoint(poiInfo.spawnPoint, poiInfo, poiInfo.rotation);
		// For the two known IDs, ManagerPOIInfo's current workshop becomes entry 0 or 1 of the
		// map's workshop list, and that entry's spawn point and rotation replace the ones set just
		// above. Any other ID keeps its own.
		switch(poiInfo.id)
		{
		case "POI_WORKSHOP_1":
			ManagerPOIInfo.instance.poisWorkshop = ManagerPOIInfo.instance.poisMap.poisWorkshopInfo[0];
			ManagerCarLoader.instance.SetSpawnPoint(ManagerPOIInfo.instance.poisMap.poisWorkshopInfo[0].spawnPoint, poiInfo, 
			    ManagerPOIInfo.instance.poisMap.poisWorkshopInfo[0].rotation);
			break;
		case "POI_WORKSHOP_2":
			ManagerPOIInfo.instance.poisWorkshop = ManagerPOIInfo.instance.poisMap.poisWorkshopInfo[1];
			ManagerCarLoader.instance.SetSpawnPoint(ManagerPOIInfo.instance.poisMap.poisWorkshopInfo[1].spawnPoint, poiInfo, 
			    ManagerPOIInfo.instance.poisMap.poisWorkshopInfo[1].rotation);
			break;
		}
        base.Click();
	}

	public override POIInfo GetPOIInfo()
	{
		return poiInfo;
	}
}
