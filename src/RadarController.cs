using UnityEngine;

// HUD radar (switched off during the tutorial): keeps its map centred on the player's car, which may be instantiated after it.
public class RadarController : MonoBehaviour
{
    public Minimap minimap;

    void LateUpdate()
    {
        Transform car = Singleton<ManagerCarLoader>.instance.selectedCarTransform;
        if (minimap != null && car != null && minimap.target != car)
        {
            minimap.target = car;
        }
    }
}
