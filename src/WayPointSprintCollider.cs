/*
 * Relays trigger entry to the waypoint on this object or a parent.
 */
using UnityEngine;

public class WayPointSprintCollider : MonoBehaviour {
	
	private WayPointSprintChallenge pather;
	
	// Use this for initialization
	void Start () {
		pather = GetComponentInParent<WayPointSprintChallenge>();
	}
	void OnTriggerEnter(Collider col)
	{
		// Every collider entering the trigger counts as a pass; there is no filter on what
		// entered.
		pather.WayPointCompleted();
	}
}
