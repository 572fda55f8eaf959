// Point of interest of a workshop; its id is "POI_WORKSHOP_1" or "POI_WORKSHOP_2".
[System.Serializable]
public class POIWorkshopInfo : POIInfo
{
}
