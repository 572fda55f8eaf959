// Stand-in for the map/location package whose namespace Location.Map.Types GUIControllerGarage imports; no type from it is used.
namespace Location.Map.Types
{
    public enum MapType { Standard }
}
