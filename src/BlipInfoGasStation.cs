using UnityEngine;

public class BlipInfoGasStation : BlipInfo 
{
	public POIGasStationInfo poiInfo;

	private GasStationInfo myGasStation;
	
	//variable para bloquear la interaccion con el mapa cuando mostramos cualquier tipo de pantalla.
	private bool lockMap;

	public void OnEnable()
	{	
		GUIWdTopBar.OnTopBarElementOpen += OnTopBarElementOpen;
		
		// The gas station is looked up by the point's number turned into a string id.
		myGasStation = ManagerPlayerProgress.instance.gasStations.GetGasStationInfoById(poiInfo.number.ToString());
		//we set active to enable buttons and open it. For not changing POI definitions
		gameObject.SetActive(true);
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

		// The panel receives a fresh interaction point placed at the station's spawn point.
		PointInteractionable pi = new PointInteractionable();
		pi.position = poiInfo.spawnPoint;
		
		guiPnMapController.ShowGasStationInfo(poiInfo, pi);
		base.Click();
	}

	public override POIInfo GetPOIInfo()
	{
		return poiInfo;
	}
}
