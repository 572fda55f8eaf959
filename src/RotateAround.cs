using UnityEngine;

// Orbit camera of the free view: a one-finger drag orbits target, a double tap goes back to resetPosition.
public class RotateAround : MonoBehaviour
{
	public Camera camera;
	public Transform target;
	public Vector3 resetPosition;
	public float speed = 0.2f;

	void Awake()
	{
		if(camera == null)
		{
			camera = GetComponent<Camera>();
		}
	}

	void LateUpdate()
	{
		if(target == null || Input.touchCount != 1)
		{
			return;
		}
		Touch touch = Input.GetTouch(0);
		if(touch.tapCount == 2)
		{
			transform.position = resetPosition;
		}
		else if(touch.phase == TouchPhase.Moved)
		{
			Quaternion orbit = Quaternion.AngleAxis(touch.deltaPosition.x * speed, Vector3.up) * Quaternion.AngleAxis(-touch.deltaPosition.y * speed, transform.right);
			transform.position = target.position + orbit * (transform.position - target.position);
		}
	}
}
