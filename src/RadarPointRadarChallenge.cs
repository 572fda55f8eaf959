/*
 * One radar point on the route. A child collider reports the car's speed through
 * RadarPointCompleted, which stores it in speedMark and raises the static OnRadarPointPass event
 * for any listening challenge. Activate and Hide only toggle the visuals object and leave this
 * component enabled.
 */
using UnityEngine;

[RequireComponent(typeof(RadarPointRadarInfo))]
[DisallowMultipleComponent]
public class RadarPointRadarChallenge : MonoBehaviour
{	
	public RadarPointRadarInfo	info;
	public GameObject visuals;
	public float speedMark = 0;
	
	public delegate void RadarPointRadarChallengeEnter( RadarPointRadarChallenge wayPoint );
	public static event RadarPointRadarChallengeEnter OnRadarPointPass;
	
	void Start()
	{
        // Start fetches info again, replacing whatever the inspector assigned.
        info = GetComponent<RadarPointRadarInfo> ();
	}

	public void RadarPointCompleted(float vel)
	{
		speedMark = vel;
		// The null check covers the case where no challenge is subscribed.
		if(OnRadarPointPass!=null)
			OnRadarPointPass(this);
	}
	
	public void ActivateRadarPoint ()
	{
		if(visuals!=null)
			visuals.gameObject.SetActive(true);
	}
	
	public void HideRadarPoint ()
	{
		if(visuals!=null)
			visuals.gameObject.SetActive(false);
	}
}
