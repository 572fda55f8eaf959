// Point of interest of the car dealership.
[System.Serializable]
public class POICarStoreInfo : POIInfo
{
}
