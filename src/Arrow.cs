using UnityEngine;

// HUD direction arrow of the sprint and radar challenges: turns to point from the camera towards the next waypoint.
public class Arrow : MonoBehaviour
{
	Transform from;
	Transform to;

	public void SetFromTransform(Transform from)
	{
		this.from = from;
	}

	public void SetToTransform(Transform to)
	{
		this.to = to;
	}

	void LateUpdate()
	{
		if (from == null || to == null)
			return;
		// Direction to the target seen from the camera, flattened onto the screen plane; 0 degrees points up.
		Vector3 dir = from.InverseTransformDirection(to.position - from.position);
		transform.localRotation = Quaternion.Euler(0f, 0f, -Mathf.Atan2(dir.x, dir.z) * Mathf.Rad2Deg);
	}
}
