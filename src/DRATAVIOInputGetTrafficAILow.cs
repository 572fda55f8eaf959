/*
 * Applies TSTrafficAI commands directly to WheelColliders: each OnAIUpdate event, hooked in Start,
 * turns throttle into motor torque, brake into brake torque and steering into a steer angle, with
 * no speed cap. Update syncs wheel meshes every frame and feeds sidewaysSlip to the skid sound,
 * and the optional audio manager also gets motor, brake and horn cues. The AI's turn events,
 * hooked in OnEnable after Awake fetches the component, start or stop blinking indicator lights
 * that share one flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;

[DisallowMultipleComponent]
public class DRATAVIOInputGetTrafficAILow : MonoBehaviour {
	TSTrafficAI trafficAI;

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

	[Tooltip("Multiplier for input addition based on rate of change of input")]
	public float deltaFactor = 10.0f;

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

	bool blinking;

	float previousTime;
	float deltaTime;

	/// <summary>
	/// Relies on Awake having fetched trafficAI, so a TSTrafficAI must be on the same object.
	/// </summary>
	void OnEnable(){
		trafficAI.OnTurnLeft += OnTurnLeft;
		trafficAI.OnTurnRight += OnTurnRight;
	}

	void OnDisable(){
		trafficAI.OnTurnLeft -= OnTurnLeft;
		trafficAI.OnTurnRight -= OnTurnRight;
	}

	void Awake () {
		trafficAI = GetComponent<TSTrafficAI>();
	}

	// Use this for initialization
	void Start () {
		myTransform = transform;
		body = GetComponent<Rigidbody> ();
		rb = GetComponent<Rigidbody> ();
		if(trafficAI != null)
		{
			// OnAIUpdate and UpdateCarSpeed are hooked only when a TSTrafficAI exists, unlike the
			// turn events in OnEnable.
			trafficAI.OnUpdateAI += OnAIUpdate;
			trafficAI.UpdateCarSpeed += UpdateCarSpeed;
		}
		// Seeds the clock so the first deltaTime spans from Start to the first AI update.
		previousTime = Time.time;
	}

	public void OnAIUpdate(float steering, float brake, float throttle, float speed, bool isUpSideDown, bool playerDetected = false){
		deltaTime = Time.time - previousTime;
		previousTime = Time.time;
		upSideDown = isUpSideDown;
		// Crashed and idle both release motor and brake while still following the AI's steering.
		if (crashed) {
			Accell (0f, deltaTime);
			Brake (0f, deltaTime, speed);
			SetSteering (steering);
		} else if (brake == 0f && throttle == 0f) {
			Accell (0f, deltaTime);
			Brake (0f, deltaTime, speed);
			SetSteering (steering);
		} else {
			Accell (throttle, deltaTime);
			Brake (brake, deltaTime, speed);
			SetSteering (steering);
		}
		if (audioManager) {
			// The horn is called only when a player is detected, so it never receives false from
			// here.
			if (playerDetected) {
				audioManager.ReproduceHornSound(playerDetected);
			}
		}
	}

	void Update(){
		// Runs every frame, however often the AI updates.
		for (int i = 0; i < wheels.Count; i++) {
			ApplyLocalPositionToVisuals (wheels[i].colliderWheel, wheels[i].visualWheel);
			DetectWheelSlip (wheels[i].colliderWheel);
		}
	}

	public void UpdateCarSpeed(out float carSpeed){
		localspeed = myTransform.InverseTransformDirection (body.velocity);
		// Unsigned speed: local and world velocity have the same length, so reversing at 3 gives
		// 3.
		speed = carSpeed = localspeed.magnitude;
	}

	void OnTurnLeft(bool isTurning){
		if (turnLeftLight != null) {
			if (isTurning) {
				StartCoroutine (LightBlinking (turnLeftLight, .2f));
			} else {
				// Clearing the shared flag also stops a blink coroutine on the other side at its
				// next wake.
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
		// Sets the shared flag and loops until a turn-off call clears it.
		blinking = true;
		while (blinking) {
			if (blinkingLight.activeSelf) {
				blinkingLight.SetActive (false);
			} else {
				blinkingLight.SetActive (true);
			}
			// At .2f the light toggles five times a second.
			yield return new WaitForSeconds (blinkingTiming);
		}
		blinkingLight.SetActive (false);
	}

	public void OnTurningRight(bool isTurning){
	}

	void Brake(float brakeInput, float deltaTime, float speed){
		velocityDelta = CalculateTorqueFromAceleration (brakeInput);
		foreach(WheelCollider tractorWheel in tractorWheels){
			if (brakeInput > 0) {
				// Brake torque is brakeInput times BrakeFactor: 1 with BrakeFactor .1 gives 0.1.
				tractorWheel.brakeTorque = brakeInput * BrakeFactor;
			}else {
				tractorWheel.brakeTorque = 0;
			}
		}
		if (audioManager) {
			if (brakeInput > 0) {
				audioManager.ReproduceBrakeSound (brakeInput, speed);
			}else {
				audioManager.ReproduceBrakeSound (0f, speed);
			}
		}
	}

	void Accell(float aceleration, float deltaTime){
		// Torque is throttle times VelocityFactor with no speed limit: throttle 1 at factor 2
		// gives 2 on every tractor wheel.
		velocityDelta = CalculateTorqueFromAceleration (aceleration);
		foreach(WheelCollider tractorWheel in tractorWheels){
			tractorWheel.motorTorque = velocityDelta;
		}
		if (audioManager) {
			audioManager.ReproduceMotorSound (aceleration);
		}
	}

	void SetSteering(float steer){
		// SteerLimit sets the angle in degrees: steer 1 with SteerLimit 45 gives 45.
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
		float newVelocityDelta = 0;
		newVelocityDelta = aceleration * deltaTime * VelocityFactor;
		
		return newVelocityDelta;
	}

	private float CalculateTorqueFromAceleration(float aceleration){
		float newTorque = 0;
		newTorque = aceleration * VelocityFactor;
		return newTorque;
	}

	public void ApplyLocalPositionToVisuals(WheelCollider collider, Transform visualWheel){
		Vector3 position;
		Quaternion rotation;
		// The world pose of the simulated wheel, spin and suspension included, is copied onto the
		// mesh.
		collider.GetWorldPose (out position,out rotation);
		visualWheel.transform.position = position;
		visualWheel.transform.rotation = rotation;
	}


	public void DetectWheelSlip(WheelCollider wheelCollider){
		WheelHit hit;
		float slip = 0;
		// Without ground contact, slip stays 0.
		if (wheelCollider.GetGroundHit(out hit)){
			slip = hit.sidewaysSlip;
		}
		if (audioManager) {
			audioManager.ReproduceWheelSkidSound (slip);
		}
	}


}
