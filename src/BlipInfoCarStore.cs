/*
 * Car store blip exposing its POI data; its Click is empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlipInfoCarStore : BlipInfo
{
	public POICarStoreInfo poiInfo;

	public Text background;

	public override void Click()
	{

	}

	public override POIInfo GetPOIInfo()
	{
		return poiInfo;
	}




}
