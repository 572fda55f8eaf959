/*
 * Lowers the vehicle camera's follow height by cameraHeightChange on each trigger entry and raises
 * it back by the same amount on exit.
 */
using UnityEngine;

public class AxesCameraCollisionDetection : MonoBehaviour
{
	public VehicleAxesCameraController cameraController;
	public float cameraHeightChange = 1f;
	
	void OnTriggerEnter(Collider col)
	{
		cameraController.smoothFollowSettings.height -= cameraHeightChange;
	}
	
	void OnTriggerExit(Collider col)
	{
		cameraController.smoothFollowSettings.height += cameraHeightChange;
	}
}
