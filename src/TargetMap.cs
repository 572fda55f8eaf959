/*
 * Follows the selected car every frame along the ground plane, copying its x and z with y set to 0
 * and keeping only its yaw. Init and OnCarInstantiated instead snap to the car's full position and
 * rotation and set loaded.
 */
using UnityEngine;

public class TargetMap : MonoBehaviour {
	
	private bool loaded;
	
	// Use this for initialization
	public void Init () {
		transform.position = ManagerCarLoader.instance.selectedCarTransform.position;
		transform.rotation = ManagerCarLoader.instance.selectedCarTransform.rotation;
		loaded = true;
	}
	
	// Update is called once per frame
	void Update () {
        Vector3 transformCar = new Vector3(ManagerCarLoader.instance.selectedCarTransform.position.x, 0, ManagerCarLoader.instance.selectedCarTransform.position.z);
        transform.position = transformCar;
        // Scaling by Vector3.up zeroes pitch and roll; for example, (10, 90, 5) becomes (0, 90,
        // 0).
        transform.eulerAngles = Vector3.Scale(ManagerCarLoader.instance.selectedCarTransform.eulerAngles, Vector3.up);
	}
	
	void OnCarInstantiated(Transform selectedCarTransform){
		loaded = true;
		transform.position = selectedCarTransform.position;
		transform.rotation = selectedCarTransform.rotation;
	}
}
