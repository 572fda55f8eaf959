/*
 * Drives a vehicle through Unity WheelColliders from AI-style inputs: OnAIUpdate turns throttle,
 * brake and steering into motor torque, brake torque and steer angle on the tractor and steering
 * wheel arrays, then syncs wheel meshes and calliper rotations and sends skid, brake, motor and
 * horn cues to an optional audio manager. Update repeats the wheel and calliper sync every frame.
 * Start caches the transform and Rigidbody that Accell and UpdateCarSpeed read, so it must run
 * before them. Turn-signal blinking runs as coroutines that share one flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DRATAVIODummyCarsBehaviour : MonoBehaviour {
	public TrafficCarType typeOfVehicle;
	public Rigidbody rb;
	Vector3 accelerationPrev;
	Vector3 accelerationDelta;

	[Header("DRATAVIO - ITS PARAMETERS")]
	bool upSideDown;
	public bool crashed;
	Vector3 localspeed;
	[Header("Indicators Objects Reference")]
	public GameObject turnRightLight;
	public GameObject turnLeftLight;
	Transform myTransform;
	float speed;
	Rigidbody body;
	public List<AxesSimplePhysicsCarWheel> wheels;
	public List<AxesSimplePhysicsBrakeCalliper> callipers;

	[Tooltip("Multiplier for input addition based on rate of change of input")]
	public float deltaFactor = 10.0f;

	public float maxSpeed = 5f;

	[Header("Motor Settings")]
	public float VelocityFactor = 2f;
	public float BrakeFactor = .1f;

	public WheelCollider[] tractorWheels;
	public WheelCollider[] steeringWheels;
	public float velocityDelta;

	[Header("Steering Settings")]
	[Range(0, 1)]
	public float SteerFactor;
	[Range(0, 60)]
	public float SteerLimit;
	float steeringAngle;

	[Header("Audio Manager")]
	public TrafficCarAudioManager audioManager;

	/// <summary>
	/// Shared by both turn-signal coroutines: clearing it stops every running LightBlinking loop,
	/// left or right, at its next wake-up.
	/// </summary>
	bool blinking;

	/// <summary>
	/// Time.time of the last OnAIUpdate call, seeded in Start so the first deltaTime is measured
	/// from startup.
	/// </summary>
	float previousTime;
	float deltaTime;

	void OnEnable(){
		
	}
	
	void OnDisable(){
		
	}

	void Awake () {
	
	}

	// Use this for initialization
	void Start () {
		myTransform = transform;
		body = GetComponent<Rigidbody> ();
		// rb and body end up as the same Rigidbody; Accell reads rb, UpdateCarSpeed reads body.
		rb = GetComponent<Rigidbody> ();
		previousTime = Time.time;
		// Each calliper's updatelocals runs once here, before any Update or OnAIUpdate syncs
		// callipers.
		foreach(AxesSimplePhysicsBrakeCalliper _calliper in callipers){
			_calliper.updatelocals ();
		}
	}

	void Update () {
		foreach(AxesSimplePhysicsCarWheel _wheels in wheels){
			ApplyLocalPositionToVisuals (_wheels.colliderWheel, _wheels.visualWheel);
			DetectWheelSlip (_wheels.colliderWheel);
		}
		foreach(AxesSimplePhysicsBrakeCalliper _calliper in callipers){
			ApplyLocalPositionToCalliper (_calliper.colliderWheel, _calliper.Calliper);
		}
	}

	public void OnAIUpdate(float steering, float brake, float throttle, float speed, bool isUpSideDown, bool playerDetected = false){
		// Elapsed time between AI updates, not between frames: calls 0.1 s apart give a deltaTime
		// of 0.1.
		deltaTime = Time.time - previousTime;
		previousTime = Time.time;
		upSideDown = isUpSideDown;
		// Crashed and idle cars take the same path, with zero motor torque and released brakes,
		// but steering still follows the AI.
		if (crashed) {
			Accell (0f, deltaTime);
			Brake (0f, deltaTime, speed);
			SetSteering (steering);
		} else if (brake == 0f && throttle == 0f) {
			Accell (0f, deltaTime);
			Brake (0f, deltaTime, speed);
			SetSteering (steering);
		} else {
			// Accell can still zero the torque here if the body is at or above maxSpeed.
			Accell (throttle, deltaTime);
			Brake (brake, deltaTime, speed);
			SetSteering (steering);
		}

		// Wheel poses and skid sound are synced here as well as in Update, so each AI tick also
		// refreshes them.
		foreach(AxesSimplePhysicsCarWheel _wheels in wheels){
			ApplyLocalPositionToVisuals (_wheels.colliderWheel, _wheels.visualWheel);
			DetectWheelSlip (_wheels.colliderWheel);
		}

		foreach(AxesSimplePhysicsBrakeCalliper _calliper in callipers){
			ApplyLocalPositionToCalliper (_calliper.colliderWheel, _calliper.Calliper);
		}
		if (audioManager) {
			// The horn call runs on every tick and passes false when no player is detected.
			audioManager.ReproduceHornSound (playerDetected);
		}	
	}

	public void UpdateCarSpeed(out float carSpeed){
		// Local-space velocity has the same length as world velocity, so carSpeed is unsigned:
		// reversing at 3 also gives 3.
		localspeed = myTransform.InverseTransformDirection (body.velocity);
		speed = carSpeed = localspeed.magnitude;
	}

	void OnTurnLeft(bool isTurning){
		if (turnLeftLight != null) {
			if (isTurning) {
				// Each true call starts another coroutine on this light; all of them stop together
				// once blinking is cleared.
				StartCoroutine (LightBlinking (turnLeftLight, .2f));
			} else {
				blinking = false;
				turnLeftLight.SetActive (false);
			}
		}
	}

	void OnTurnRight(bool isTurning){
		if (turnRightLight != null) {
			if (isTurning) {
				StartCoroutine (LightBlinking (turnRightLight, .2f));
			} else {
				blinking = false;
				turnRightLight.SetActive (false);
			}
		}
	}

	IEnumerator LightBlinking(GameObject blinkingLight, float blinkingTiming){
		blinking = true;
		// Toggles the light every blinkingTiming seconds; with .2f a full on-off cycle takes 0.4
		// s.
		while (blinking) {
			if (blinkingLight.activeSelf) {
				blinkingLight.SetActive (false);
			} else {
				blinkingLight.SetActive (true);
			}
			yield return new WaitForSeconds (blinkingTiming);
		}
		// Leaves the light off whatever state the last toggle left it in.
		blinkingLight.SetActive (false);
	}

	public void OnTurningRight(bool isTurning){
	}

	public void Brake(float brakeInput, float deltaTime, float speed){
		velocityDelta = CalculateTorqueFromAceleration (brakeInput);
		foreach(WheelCollider tractorWheel in tractorWheels){
			if (brakeInput > 0) {
				// Brake torque is brakeInput times BrakeFactor: 0.5 with the default .1 gives
				// 0.05; zero or negative input releases the brake.
				tractorWheel.brakeTorque = brakeInput * BrakeFactor;
			}else {
				tractorWheel.brakeTorque = 0;
			}
		}
		if (audioManager) {
			if (brakeInput > 0) {
				// The brake sound gets the input only when it is positive, else 0, together with
				// the AI-reported speed.
				audioManager.ReproduceBrakeSound (brakeInput, speed);
			}else {
				audioManager.ReproduceBrakeSound (0f, speed);
			}
		}
	}

	public void Accell(float aceleration, float deltaTime){
		// At or above maxSpeed it cuts motorTorque and returns early.
		if (rb.velocity.magnitude >= maxSpeed) {
			foreach(WheelCollider tractorWheel in tractorWheels){
				tractorWheel.motorTorque = 0;
			}
			// Returning here also skips the motor sound call while the speed is capped.
			return;
		}
		// Motor torque is throttle times VelocityFactor: 0.5 with the default 2 gives 1 on every
		// tractor wheel.
		velocityDelta = CalculateTorqueFromAceleration (aceleration);
		foreach(WheelCollider tractorWheel in tractorWheels){
			tractorWheel.motorTorque = velocityDelta;
		}
		if (audioManager) {
			audioManager.ReproduceMotorSound (aceleration);
		}
	}

	public void SetSteering(float steer){
		// steer is scaled by SteerLimit in degrees: -0.5 with SteerLimit 30 gives -15 on every
		// steering wheel.
		steeringAngle = steer * SteerLimit;
		foreach(WheelCollider steeringWheel in steeringWheels){
			steeringWheel.steerAngle = steeringAngle;
		}
	}

	void turnRight(){
		
	}

	void turnLeft(){
		
	}

	private float CalculateVelocityDeltaFromAceleration(float aceleration, float deltaTime){
		return aceleration * deltaTime * VelocityFactor;
	}

	private float CalculateTorqueFromAceleration(float aceleration){
		return aceleration * VelocityFactor;
	}

	public void ApplyLocalPositionToVisuals(WheelCollider collider, Transform visualWheel){
		Vector3 position;
		Quaternion rotation;
		// GetWorldPose returns the simulated wheel position and rotation, including spin and
		// suspension travel, which the mesh copies in world space.
		collider.GetWorldPose (out position,out rotation);
		visualWheel.transform.position = position;
		visualWheel.transform.rotation = rotation;
	}

	private Vector3 colliderRotation = new Vector3();
	private Vector3 calliperRotation = new Vector3();
	public void ApplyLocalPositionToCalliper(WheelCollider collider, Transform calliper){
		colliderRotation = collider.transform.eulerAngles;
		calliperRotation = calliper.transform.eulerAngles;
		// Only the z Euler angle follows the collider's transform; the calliper keeps its own x
		// and y.
		calliperRotation.z = colliderRotation.z;
		calliper.eulerAngles = calliperRotation;
	}

	public void DetectWheelSlip(WheelCollider wheelCollider){
		WheelHit hit;
		float slip = 0;
		// A wheel without ground contact passes slip 0 to the skid sound.
		if (wheelCollider.GetGroundHit(out hit)){
			slip = hit.sidewaysSlip;
		}
		if(audioManager){
			audioManager.ReproduceWheelSkidSound (slip);
		}
	}
}
