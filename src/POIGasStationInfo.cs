// Point of interest of a gas station; number is the id of its GasStationInfo.
[System.Serializable]
public class POIGasStationInfo : POIInfo
{
	public int number;
}
