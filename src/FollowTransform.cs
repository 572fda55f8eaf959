/*
 * Each frame places this object on the target's position and turns it to face the main camera;
 * without a target it stays where it is.
 */
using UnityEngine;

public class FollowTransform : MonoBehaviour {

	public Transform target;
	public Camera camera3D;
	
	void Update() {
		Transform cam = UnityEngine.Camera.main.transform;
		Reposition(cam);
	}
	
	public void Reposition(Transform focus) {
		if(target) {
			transform.position = this.target.transform.position;	
			transform.LookAt(focus);			
		}
	}
}
