/*
 * Removes its GameObject at start when the stored graphics quality is LOW.
 */
using UnityEngine;

public class DestroyOnLowQuality : MonoBehaviour
{
	void Start () {
		if(Singleton<ManagerPlayerSettigns>.instance.quality == Quality.LOW)
			Destroy(gameObject);
	}
}
