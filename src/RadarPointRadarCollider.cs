/*
 * Forwards any trigger entry to the RadarPointRadarChallenge on this object or a parent, passing
 * the selected car's current velocity. The entering collider is not checked.
 */
using UnityEngine;

public class RadarPointRadarCollider : MonoBehaviour
{
	private RadarPointRadarChallenge pather;
	
	void Start () 
    {
		pather = GetComponentInParent<RadarPointRadarChallenge>();
	}
	
	void OnTriggerEnter (Collider col)
	{
		pather.RadarPointCompleted (Singleton<ManagerCarLoader>.instance.selectedCarStatus.GetCurrentVelocity ());
	}
}
