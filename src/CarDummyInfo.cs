using UnityEngine;

/// <summary>
/// Root of a showroom car: its CarStatus and, optionally, the workshop camera points of this model.
/// </summary>
public class CarDummyInfo : MonoBehaviour {
	public CarStatus dummyCarStatus;
	public CarDummyCameraWorkshop carDummyCameraWorkshop;

	void Awake () {
		if (dummyCarStatus == null)
			dummyCarStatus = GetComponentInChildren<CarStatus>();
	}
}
