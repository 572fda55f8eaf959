/*
 * Garage blip: a click while no top bar element is open shows the garage panel, moves the car
 * spawn point to the garage's point and rotation, then records the selection.
 */
using UnityEngine;

public class BlipGarageInfo : BlipInfo 
{
    public POIGarageInfo poiInfo;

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
		guiPnMapController.ShowGarageInfo(poiInfo);
		ManagerCarLoader.instance.SetSpawnPoint(poiInfo.spawnPoint, poiInfo, poiInfo.rotation);
        base.Click();
    }

	public override POIInfo GetPOIInfo()
	{
		return poiInfo;
	}
}
