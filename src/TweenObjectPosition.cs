using UnityEngine;

public class TweenObjectPosition : MonoBehaviour {
	Vector3 startPos;
	Vector3 finalPos;
	public AnimationCurve interpolation;

	// Use this for initialization
	public void Start () {
		startPos = transform.position;
		finalPos = startPos + Vector3.up ;
	}
	
	// Update is called once per frame
	public void Update () {
		// Curve time is seconds of play divided by 4, so at 2 seconds it samples 0.5. The object
		// has risen one unit when the curve reaches 1.
		transform.position = startPos + interpolation.Evaluate (Time.time/4.0f) * (finalPos - startPos );
	}
}
