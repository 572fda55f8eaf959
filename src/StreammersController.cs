/*
 * While enabled, listens for spawned cars; each one becomes this object's parent, placing it at
 * the car's origin, and every streammer is activated.
 */
using UnityEngine;

public class StreammersController : MonoBehaviour {

	[SerializeField]
	private Transform[] streammers;

	private void OnEnable(){
		ManagerCarLoader.OnCarInstantiated += OnCarInstantiated;

	}

	private void OnDisable(){
		ManagerCarLoader.OnCarInstantiated -= OnCarInstantiated;
	}

	private void OnCarInstantiated(Transform car){

		transform.parent = car;
		transform.localPosition = Vector3.zero;

		foreach (Transform t in streammers) {
			t.gameObject.SetActive (true);
		}
	}


}
