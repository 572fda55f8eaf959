/*
 * Marks one sprint checkpoint and raises a static pass event, shared by all waypoints, when its
 * trigger is entered. Its visuals can be shown or hidden, and its info gives its order and whether
 * it is the last.
 */
using UnityEngine;

[RequireComponent(typeof(WayPointSprintInfo))]
[DisallowMultipleComponent]
public class WayPointSprintChallenge : MonoBehaviour {
	
	public WayPointSprintInfo info;
	public GameObject visuals;

	public delegate void WayPointSprintChallengeEnter(WayPointSprintChallenge wayPoint);

	/// <summary>
	/// One delegate shared by every waypoint; the event accessors add and remove handlers on it.
	/// </summary>
	private static WayPointSprintChallengeEnter atw;

	public static event WayPointSprintChallengeEnter  OnWayPointPass{
		add{
			atw += value;
		}
		remove{
			atw -= value;
		}
	}

	// Use this for initialization
	void Start () {
		info = GetComponent<WayPointSprintInfo>();
	}
	
	public void WayPointCompleted()
	{
		if(atw != null)
		{
			// Passes this waypoint so handlers can tell which checkpoint was entered.
			atw (this);
		}
	}

    public void ActivateWayPoint()
    {
        if (visuals != null)
        {
            visuals.gameObject.SetActive(true);
        }
    }

    public void HideWayPoint()
    {
        if (visuals != null)
        {
            visuals.gameObject.SetActive(false);
        }
    }
}
