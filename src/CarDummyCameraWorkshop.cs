using UnityEngine;

/// <summary>
/// Per-model workshop camera points; a missing one keeps the selector's default.
/// </summary>
public class CarDummyCameraWorkshop : MonoBehaviour {
	public Transform BodyCameraPosition;
	public Transform WindScreenCameraPosition;
	public Transform WheelCoverCameraPosition;
}
