/*
 * Moves the scene object named after this one plus "_world" to this object's position, on enable
 * or whenever Reposition is called.
 */
using UnityEngine;

public class LookAtCarPosition : MonoBehaviour {

	public void Reposition() {
		GameObject lookAt = GameObject.Find(transform.name+"_world");
		if(lookAt) {
			lookAt.transform.position = transform.position ;
		}		
	}
			
	void OnEnable() {
		Reposition();	
	}
	
}
