// Stand-in for Unity Standard Assets' image effects: the game imports the namespace and uses no type from it.
namespace UnityStandardAssets.ImageEffects
{
    public class PostEffectsBase : UnityEngine.MonoBehaviour { }
}
