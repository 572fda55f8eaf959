/*
 * Shifts a camera follow target sideways and fore-aft with speed and steering, and raises the
 * vehicle camera's follow height when the car is pitched on a slope with wheels grounded. It also
 * applies a timed positional shake to camTransform. Nothing happens until Initialize is called,
 * since Start is empty; Initialize records the original local position, camera height and car
 * pitch that Update measures against.
 */
using UnityEngine;
using UnityEngine.UI;

public class FollowTargetSlider : MonoBehaviour
{
    public Transform followTarget;
    public Rigidbody rb;
    private Vector3 positionTarget;
    private Vector3 originalFollowPosition;
    private Vector3 currentPositionToFollow;

    public VehicleAxesCameraController cameraController;
    private VehicleParent vp;
    public float pivotDisplacementXMax = 1f;
    public float pivotDisplacementZMax = 2f;
    public float pivotDisplacementZMaxReverse = 1f;
    private float lowLimitDisplacementX;
    private float highLimitDisplacementX;
    private float lowLimitDisplacementZ;
    private float highLimitDisplacementZ;
    private float lowLimitDisplacementZreverse;
    private float highLimitDisplacementZreverse;

    public float SpeedLimitMS = 60f;

    [Header("Cambio de altura en función de la pendiente")]
    public float maxCameraHeight = 1f;
    public float maxCarRotation = 90f;
    public float minCarRotation = 15f;
    public float xRotationThreshold = 15f;
    private float rotationYValue;
    private float lerpValueSteerAngle;

    private float lerpSpeedVaue;
    private float velocidad;
    private float xvalue;
    private float zvalue;
    private float steerValue;
    private float CoordenadaX;
    private float rotationYCamera;

    //atributos de la camara que se ejecuta con arranque y frenado en las ruedas
    private float originalCameraHeight;
    private float originalCarRotation;
    private float lerpvalue;
    private float heighValue;

    public Suspension[] steerWheels;

    private float targetRotationX;
    private bool initialized = false;

    [Header("Vibracion de la camara")]
	public Transform camTransform;
	public float shakeDuration;	

    public float shakeAmount = .7f;
    public float decreaseFactor = 1.0f;
    private Vector3 originalPos;

    public bool debug;

    void Start()
    {

    }

    /// <summary>
    /// Call only after rb and cameraController are assigned; rb must carry a VehicleParent, which
    /// Update reads for reversing and grounded wheels.
    /// </summary>
    public void Initialize()
    {
        vp = rb.GetComponent<VehicleParent>();
        originalFollowPosition = this.transform.localPosition;
        currentPositionToFollow = originalFollowPosition;

        originalCameraHeight = cameraController.smoothFollowSettings.height;
        originalCarRotation = rb.transform.localEulerAngles.x;

        if(camTransform == null){
			camTransform = GetComponent(typeof(Transform)) as Transform;
		}

        initialized = true;
    }

    void OnEnable()
	{
		// originalPos is captured on enable, which can come before Initialize, so camTransform
		// needs to be assigned by then for the shake to have a rest position.
		originalPos = camTransform.localPosition;
	}

    void Update()
    {
        if (initialized)
        {
            lowLimitDisplacementX = 0;
            highLimitDisplacementX = pivotDisplacementXMax;

            lowLimitDisplacementZ = currentPositionToFollow.z;
            // Forward driving pulls the target back: with original z 0, pivotDisplacementZMax 2
            // and half of SpeedLimitMS, z becomes -1; in reverse the range runs forward instead.
            highLimitDisplacementZ = lowLimitDisplacementZ - pivotDisplacementZMax;

            lowLimitDisplacementZreverse = currentPositionToFollow.z;
            highLimitDisplacementZreverse = lowLimitDisplacementZreverse + pivotDisplacementZMaxReverse;

            velocidad = rb.velocity.magnitude;
            lerpSpeedVaue = Mathf.InverseLerp(0, SpeedLimitMS, rb.velocity.magnitude);

            positionTarget = followTarget.localPosition;

            xvalue = Mathf.Lerp(lowLimitDisplacementX, highLimitDisplacementX, lerpSpeedVaue);
            steerValue = steerWheels[0].steerAngle;
            // The sideways offset scales with both steering and speed: steer angle times a factor
            // from 0 at standstill to pivotDisplacementXMax at SpeedLimitMS; steerWheels must hold
            // at least one entry.
            CoordenadaX = steerValue * xvalue;
            positionTarget.x = CoordenadaX;

            if (!vp.reversing)
            {
                zvalue = Mathf.Lerp(lowLimitDisplacementZ, highLimitDisplacementZ, lerpSpeedVaue);
            }
            else
            {
                zvalue = Mathf.Lerp(lowLimitDisplacementZreverse, highLimitDisplacementZreverse, lerpSpeedVaue);
            }

            positionTarget.z = zvalue;

            followTarget.localPosition = positionTarget;

            targetRotationX = NormalizeXRotation(rb.transform.localEulerAngles.x);

            if (vp.groundedWheels > 0 && Mathf.Abs(targetRotationX) > xRotationThreshold)
            {
                // Example: pitch 45 with minCarRotation 15 and maxCarRotation 90 gives 0.4; with
                // original height 0.5 and maxCameraHeight 1 the height becomes 0.7. Increments
                // under 0.01, negative ones included, are dropped, so this never sets a height
                // below the original.
                lerpvalue = Mathf.InverseLerp(minCarRotation, maxCarRotation, Mathf.Abs(targetRotationX));
                lerpvalue = lerpvalue < 0.01f ? 0 : lerpvalue;

                float heightIncrement = maxCameraHeight - originalCameraHeight;
                float currentHeightIncrement = Mathf.Lerp(0, heightIncrement, lerpvalue);
                currentHeightIncrement = currentHeightIncrement < 0.01f ? 0 : currentHeightIncrement;
                heighValue = originalCameraHeight + currentHeightIncrement;

                cameraController.smoothFollowSettings.height = heighValue;
            }
            else
            {
                cameraController.smoothFollowSettings.height = originalCameraHeight;
            }

            CameraShake();
        }
    }

    private float NormalizeXRotation(float rotation)
    {
        float newRotation = rotation;
        // Euler x arrives in 0..360; values above 180 become negative, for example 350 gives 350 %
        // 180 = 170, then -10.
        if (Mathf.Abs(newRotation) > 180)
        {
            newRotation = newRotation % 180;
            newRotation = -180 + newRotation;
        }
        return newRotation;
    }

    private void CameraShake()
	{
		// shakeDuration is set from outside and counts down by deltaTime times decreaseFactor;
		// while positive, the camera jumps each frame to a random point within shakeAmount of
		// originalPos, and afterwards it is put back every frame.
		if (shakeDuration > 0)
		{
			camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
			shakeDuration -= Time.deltaTime * decreaseFactor;
		}
		else
		{
			shakeDuration = 0f;
			camTransform.localPosition = originalPos;
		}
	}
}
