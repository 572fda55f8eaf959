/*
 * Serializable pairings of a WheelCollider with a transform, either a visual wheel or a brake
 * calliper whose starting local pose is recorded.
 */
using UnityEngine;
using System;


[System.Serializable]
public class AxesSimplePhysicsCarWheel{
	public WheelCollider colliderWheel;
	public Transform visualWheel;
}

[System.Serializable]
public class AxesSimplePhysicsBrakeCalliper{
	public WheelCollider colliderWheel;
	public Transform Calliper;	
	[HideInInspector]
	public Vector3 startLocalPosition;
	[HideInInspector]
	public Vector3 startLocalRotation;

	/// <summary>
	/// Overwrites both stored fields with the calliper's current local position and Euler angles.
	/// </summary>
	public void updatelocals(){
		startLocalPosition = Calliper.localPosition;
		startLocalRotation = Calliper.localEulerAngles;
	}

}
