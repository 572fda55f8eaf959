/*
 * Each LateUpdate, this moves the traffic spawner's despawn distance and its pivot's local z
 * further out as the player car goes faster. Both baselines are read once in Start.
 */
using UnityEngine;

public class TrafficSpawnerSpeedBehaviour : MonoBehaviour {
	float initialDespawnDistance; 
	public float maxDespawnDistance=160;
	public AnimationCurve velocityCurve;
	float initialSpawnerPivotPositionZ;

	CarStatus carStatusRef;
	public TSTrafficSpawner trafficSpawner;
	public Transform trafficSpawnerPivot;

	float currentSpeed;
	float maxSpeed;

	float maxDespawnOffset;
	float inverseLerpValue;
	float curveResult;
	float currentDespawnOffset;
	Vector3 currentPivotPosition;
	// Use this for initialization
	void Start () {
		Initialize (Singleton<ManagerCarLoader>.instance.selectedCarStatus);
	}

	void Initialize (CarStatus carStatusReference) {
		initialDespawnDistance = trafficSpawner.despawnDistance;
		initialSpawnerPivotPositionZ = trafficSpawnerPivot.localPosition.z;
		carStatusRef = carStatusReference;
		// This is the extra distance at a curve result of 1; with the default 160 and an initial
		// 60, it is 100.
		maxDespawnOffset = maxDespawnDistance - initialDespawnDistance;
		// Without a car status maxSpeed stays 0 and LateUpdate does nothing.
		if (carStatusRef) {
			maxSpeed = carStatusRef.vehicleParentReference.topSpeed;
		}
	}
	
	// Update is called once per frame
	void LateUpdate () {
		//Comprobamos que exista la referencia del player
		if (carStatusRef) {
			currentSpeed = carStatusRef.vehicleParentReference.velMag;
			// InverseLerp clamps, so speeds above topSpeed count as 1. For example, with topSpeed
			// 200 and velMag 100 it gives 0.5; a curve result of 0.5 with offset 100 then adds 50.
			inverseLerpValue= Mathf.InverseLerp(0,maxSpeed,currentSpeed);
			curveResult=velocityCurve.Evaluate(inverseLerpValue);
			currentDespawnOffset=Mathf.Lerp (0,maxDespawnOffset,curveResult);
			trafficSpawner.despawnDistance=initialDespawnDistance+currentDespawnOffset;
			currentPivotPosition=trafficSpawnerPivot.localPosition;
			// The pivot moves out by the same offset as the despawn distance.
			currentPivotPosition.z=initialSpawnerPivotPositionZ+currentDespawnOffset;
			trafficSpawnerPivot.localPosition=currentPivotPosition;
		}
	}
}
