using UnityEngine;

/// <summary>
/// Moves the garage camera between the general view and the car detail view.
/// </summary>
public class GarageCameraBehaviour : MonoBehaviour {
	public CameraTransition cameraTransition;
	public Transform generalViewPoint;
	public Transform detailViewPoint;

	public void CameraToGeneralView()
	{
		if (cameraTransition != null && generalViewPoint != null) cameraTransition.Move(generalViewPoint);
	}

	public void CameraToDetailView()
	{
		if (cameraTransition != null && detailViewPoint != null) cameraTransition.Move(detailViewPoint);
	}
}
