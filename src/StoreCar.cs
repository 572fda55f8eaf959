/*
 * Holds a CarInfo together with a camera Transform, both public serialized fields.
 */
using UnityEngine;

public class StoreCar : MonoBehaviour {
	public CarInfo carInfo;

	public Transform cameraTransform;
}
