// Stand-in for Dark Tonic's Master Audio: the game imports the namespace and uses no type from it.
namespace DarkTonic.MasterAudio
{
    public class MasterAudio : UnityEngine.MonoBehaviour { }
}
