/*
 * Stores a waypoint's order number and whether it is the final one.
 */
using UnityEngine;

public class WayPointSprintInfo : MonoBehaviour {

	public int wayPointOrder;
	public bool finalWaypoint;
}
