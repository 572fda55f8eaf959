// Stand-in for the Raltatia waypoints package: the game imports the namespace and uses no type from it.
namespace Raltatia.Waypoints
{
    public class Waypoint : UnityEngine.MonoBehaviour { }
}
