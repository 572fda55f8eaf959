/*
 * Each frame, sets local scale from initScale toward finalScale by sampling the curve at Time.time
 * divided by velocity. A larger velocity slows the change.
 */
using UnityEngine;

public class TweenObjectScale : MonoBehaviour {
	public Vector3 initScale;
	public Vector3 finalScale;
	public AnimationCurve interpolation;
	public float velocity = 1.0f;

	// Update is called once per frame
	public void Update () {
		transform.localScale = initScale + interpolation.Evaluate (Time.time / velocity) * (finalScale - initScale);
	}
}
