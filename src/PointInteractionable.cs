using System;
using UnityEngine;

// A place and heading where the car is put when it enters the game scene.
[Serializable]
public class PointInteractionable
{
	public Vector3 position;
	public Quaternion rotation = Quaternion.identity;

	public PointInteractionable() { }

	public PointInteractionable(Transform t)
	{
		position = t.position;
		rotation = t.rotation;
	}
}
