/*
 * Bridges a TSTrafficAI component to a VehicleParent: it subscribes to the AI's update and
 * speed-query events and turns each AI update into accelerate, brake, e-brake, boost and steer
 * calls, while the AI's turn events start or stop blinking indicator lights. The AI reference is
 * fetched in Awake so that OnEnable can hook the turn events, which requires a TSTrafficAI on the
 * same object.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("SeldeTra AI Physics/AXES TrafficAI Input Getter", 2)]
[DisallowMultipleComponent]
public class DRATAVIOInputGetTrafficAI : MonoBehaviour {
	TSTrafficAI trafficAI;
	VehicleParent vp;
	MobileInput setter;

	Vector3 accelerationPrev;
	Vector3 accelerationDelta;

	//Axes Input Multipliers
	public float steerFactor = 1.0f;
	public float flipFactor = 1.0f;

	public bool useAccelerometer = true;
	[Tooltip("Multiplier for input addition based on rate of change of input")]
	public float deltaFactor = 10.0f;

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

	bool blinking;

	/// <summary>
	/// Awake has already fetched trafficAI by the time this runs, so a TSTrafficAI must sit on the
	/// same object.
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
		vp = GetComponent<VehicleParent>();
		setter = FindObjectOfType<MobileInput>();
		if(trafficAI != null)
		{
			// vp is cached a few lines above, and OnAIUpdate reads it on every call.
			trafficAI.OnUpdateAI += OnAIUpdate;
			trafficAI.UpdateCarSpeed += UpdateCarSpeed;
		}
	}

	public void OnAIUpdate(float steering, float brake, float throttle, float speed, bool isUpSideDown, bool playerDetected = false){
		upSideDown = isUpSideDown;
		// A crashed car gets every control zeroed, steering included.
		if (crashed) {
			vp.SetAccel (0f);
			vp.SetBrake (0f);
			vp.SetEbrake (0f);
			vp.SetBoost(false);
			vp.SetSteer (0f);
		} else if (brake == 0f && throttle == 0f) {
			vp.SetAccel (0f);
			vp.SetBrake (0f);
			vp.SetEbrake (1f);
			vp.SetBoost(false);
			vp.SetSteer (steering);
		} else {
			vp.SetAccel (throttle);
			vp.SetBrake (0f);
			// AI brake input goes to the e-brake; in every branch the normal brake is kept at 0.
			vp.SetEbrake (brake);
			vp.SetBoost(false);
			vp.SetSteer (steering);
		}
	}

	public void UpdateCarSpeed(out float carSpeed){
		localspeed = myTransform.InverseTransformDirection (body.velocity);
		speed = carSpeed = localspeed.magnitude;
	}

	void OnTurnLeft(bool isTurning){
		if (turnLeftLight != null) {
			if (isTurning) {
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
		while (blinking) {
			if (blinkingLight.activeSelf) {
				blinkingLight.SetActive (false);
			} else {
				blinkingLight.SetActive (true);
			}
			yield return new WaitForSeconds (blinkingTiming);
		}
		blinkingLight.SetActive (false);
	}

	public void OnTurningRight(bool isTurning){
	}
}
