using UnityEngine;

// Keeps an NGUI element (an entry-point label) over a world point: world camera viewport -> UI camera, every frame.
public class Reposition2DElementOnWorldPosition : MonoBehaviour
{
	public Vector3 worldOffset;
	Transform worldTarget;

	public void Reposition(Transform worldTarget)
	{
		this.worldTarget = worldTarget;
		LateUpdate();
	}

	void LateUpdate()
	{
		Camera worldCamera = Camera.main;
		Camera uiCamera = UICamera.mainCamera;
		if (worldTarget == null || worldCamera == null || uiCamera == null)
			return;
		Vector3 viewport = worldCamera.WorldToViewportPoint(worldTarget.position + worldOffset);
		viewport.z = 0f;
		transform.position = uiCamera.ViewportToWorldPoint(viewport);
		Vector3 local = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.Round(local.x), Mathf.Round(local.y), 0f);
	}
}
