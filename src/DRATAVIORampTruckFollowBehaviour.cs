/*
 * Detaches from its parent at start, then copies that former parent's position and rotation every
 * physics step.
 */
using UnityEngine;

public class DRATAVIORampTruckFollowBehaviour : MonoBehaviour {

	private Transform followTarget;

	// Use this for initialization
	void Start () {		
		followTarget = transform.parent;
		transform.parent = null;
	}
	
	void FixedUpdate () {
		transform.position = followTarget.position;
		transform.rotation = followTarget.rotation;
	}
}
