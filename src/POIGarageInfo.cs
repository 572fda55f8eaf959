// Point of interest of a garage (goes to the main menu).
[System.Serializable]
public class POIGarageInfo : POIInfo
{
}
