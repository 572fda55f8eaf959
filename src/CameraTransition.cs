using UnityEngine;
using System.Collections;

/// <summary>
/// Moves the camera it sits on smoothly to a target pose.
/// </summary>
public class CameraTransition : MonoBehaviour {
	public float duration = 0.6f;
	public AnimationCurve curve = AnimationCurve.Linear(0, 0, 1, 1);

	public void Move(Transform to)
	{
		StopAllCoroutines();
		StartCoroutine(MoveIE(to));
	}

	/// <summary>
	/// Takes over from the free-view camera: starts at its pose and goes back to origin.
	/// </summary>
	public void MoveBackFreeView(RotateAround freeViewCamera, Transform origin)
	{
		gameObject.SetActive(true);
		transform.position = freeViewCamera.transform.position;
		transform.rotation = freeViewCamera.transform.rotation;
		Move(origin);
	}

	IEnumerator MoveIE(Transform to)
	{
		Vector3 fromPosition = transform.position;
		Quaternion fromRotation = transform.rotation;
		float time = 0f;
		while (time < duration)
		{
			time += Time.deltaTime;
			float t = curve.Evaluate(Mathf.Clamp01(time / duration));
			transform.position = Vector3.Lerp(fromPosition, to.position, t);
			transform.rotation = Quaternion.Slerp(fromRotation, to.rotation, t);
			yield return null;
		}
		transform.position = to.position;
		transform.rotation = to.rotation;
	}
}
