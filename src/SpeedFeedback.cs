/*
 * Adds speed feedback to the exterior vehicle camera each physics step: past
 * minSpeedCameraMovement the field of view widens and a height offset goes to the camera
 * controller, and past minSpeedForShaking the camera pivot jitters randomly. The starting field of
 * view and pivot position are captured in Start and serve as rest values. Nothing is applied while
 * exteriorCameraActive is false.
 */
using UnityEngine;

/// <summary>
/// Script principal del efecto de velocidad
///     -> A partir de una velocidad determinada se aplican a la camara:
///         1. Altura de la camara
///         2. Campo de vision
///         3. Shake de camara dependiendo de la velocidad
/// </summary>
public class SpeedFeedback : MonoBehaviour
{
    [HideInInspector]
    public bool exteriorCameraActive = true;

    //Referencias para extraer informacion de los componentes del coche
    #region COMPONENTES COCHE
    [Header("REF. CAMARAS Y PARTES DEL COCHE")]
    public CarStatus carStatus;
    public VehicleAxesCameraController vehicleCamera;
    public Camera camera;

    public Transform target;
    public Transform crashedtarget;
    #endregion

    //Informacion del coche durante el juego.
    #region VALORES COCHE
    [Space(2)]
    private float actualSpeed;
    private float currentFOV;
    private float oldSpeed = -1;
    private float previousSpeed;
    private float aceleration;
    
    #endregion

    #region CAMARAS
    #region DOLLY
    [Header("   DOLLY")]
    public float CameraDistanceOffsetHigh = 4f;
    public float CameraDistanceOffsetLow = 2f;
    public float CameraHeightOffset = 0.7f;
    public float MaxAceleration = 2f;
    #endregion

    #region FOV
    [Header("   FOV")]
    [Space(2)]
    public float MaxCameraFOV = 75f;

    #endregion

    #region CAMERA MOVEMENT & FOV
    [Space(3)]
    [Header("FOV & DOLLY")]
    private float lerpValueAceleration;
    private float curveValueDistance;
    private float MaxCameraDistance;
    private float MinCameraDistance;
    private float MinCameraHeightLimit;
    private float MaxCameraHeightLimit;
    private float originalCameraDistance;
    private float originalCameraHeight;

    public float minSpeedCameraMovement = 100f;
    public float maxSpeedCameraMovement = 300f;
    public float MinAcceleration;
	public AnimationCurve DOLLY_XspeedYHeightDolly;
	public AnimationCurve DISTANCE_XaceleartionYdistance;

    private float MinCameraFOV;
    public AnimationCurve FOV_XspeedYfov;

    #endregion
    #endregion

    #region EFECTO SHAKING
    [Space(3)]
    [Header("Shaking Effect")]
    public Transform pivot;
    public float magnitude = 0.25f;
    private float atenuation;
    public float minSpeedForShaking = 160f;
    public float maxSpeedForShaking = 300f;
    [Space(2)]
    public AnimationCurve speedXAtenuationY;
    //Position pivot camera
    private Vector3 originalPivotPos;
    private bool shaking = false;
    #endregion

    #region CAMERAS POSITIONS
    
    [Space(2)]
    public float MinXPosition = 0.005f;
    public float MaxXPosition = 0.01f;
    public float MinYPosition = 0.005f;
    public float MaxYPosition = 0.01f;

    #endregion

    // Debugging variables
    #region DEBUGGING
    [Space(3)]
    [Header("Camera Settings - WIP")]
    public float heightChangeTolerance = 0.1f;
    public float rayCastMaxReach = 15f;

    [Header("DEBUG")]
    public bool seted = false;
    public float CameraHeight;
    public float MaxCameraHeightIncrement;
    public float CameraDistance;
    public float MaxCameraDistanceIncrement;
    public float RayCastDist;
    public float minAccelValueDebug = 0.01f;
    [Range(0,1)]
    public float DistMINMAX;
    public float CarAceleration;
    public float CamDistance;

    public Vector3 originalPosition;

    private float inverseLerp;
    #endregion

    public void Initialize(Camera camera)
    {
        
    }

    void Start()
    {
        // Distance and height limits derive from the controller's initial values: with initial
        // height 3 and CameraHeightOffset 0.7 the height range is 2.3 to 3.7.
        originalCameraDistance = vehicleCamera.smoothFollowSettings.InitialDistance;
        originalCameraHeight = vehicleCamera.smoothFollowSettings.InitialHeight;

        MaxCameraDistance = originalCameraDistance + CameraDistanceOffsetHigh;
        MinCameraDistance = originalCameraDistance - CameraDistanceOffsetLow;

        MinCameraHeightLimit = originalCameraHeight - CameraHeightOffset;
        MaxCameraHeightLimit = originalCameraHeight + CameraHeightOffset;

        //Position pivot camera
        originalPivotPos = pivot.transform.localPosition;

        // The camera's starting field of view is the lower end of the speed-driven range.
        MinCameraFOV = camera.fieldOfView;
    }


    void DebugForSettingCameraAngle()
    {
        originalCameraDistance = vehicleCamera.smoothFollowSettings.InitialDistance;
        originalCameraHeight = vehicleCamera.smoothFollowSettings.InitialHeight;

        MaxCameraDistance = originalCameraDistance + CameraDistanceOffsetHigh;
        MinCameraDistance = originalCameraDistance - CameraDistanceOffsetLow;

        MinCameraHeightLimit = originalCameraHeight - CameraHeightOffset;
        MaxCameraHeightLimit = originalCameraHeight + CameraHeightOffset;
    }

    /// <summary>
    /// Aqui se aplican los efectos de camara en funcion de la velocidad.
    /// </summary>
    void FixedUpdate()
    {
        // Limits are recomputed each step from the controller's initial values, so offsets edited
        // at runtime apply immediately.
        DebugForSettingCameraAngle();

        //the effects will only active if the exteriorCamera is Active
        if (exteriorCameraActive)
        {
            // 3.6 is the metres-per-second to km/h factor; the speed thresholds are compared
            // against the absolute velocity scaled this way.
            actualSpeed = 3.6f * Mathf.Abs(carStatus.GetCurrentVelocity());
            // Acceleration is the signed velocity change per step divided by fixedDeltaTime times
            // 1000: a change of 0.5 over a 0.02 s step gives 0.025. previousSpeed keeps the signed
            // value, unlike actualSpeed.
            aceleration = (carStatus.GetCurrentVelocity() - previousSpeed) / (Time.fixedDeltaTime * 1000);
            previousSpeed = carStatus.GetCurrentVelocity();

            ApplyCameraDistance(aceleration);
            ApplyFOV_Dolly(actualSpeed);// en este momento esta todo en el mismo script

            if (actualSpeed > minSpeedForShaking)
            {
                Shake(true, actualSpeed);
            }
            else
            {
                Shake(false, actualSpeed);
            }
        }
    }

    private void ApplyFOV_Dolly(float currentSpeed)
    {
        // Example: with limits 100 and 300, speed 200 gives 0.5; the FOV curve maps that to a
        // blend between the starting FOV and MaxCameraFOV, and the height curve to an offset
        // between 0 and -CameraHeightOffset, both truncated to two decimals. Below the lower limit
        // only the height offset is reset.
        if (currentSpeed >= minSpeedCameraMovement)
        {
            float lerpValueSpeed = Mathf.InverseLerp(minSpeedCameraMovement, maxSpeedCameraMovement,currentSpeed);
            float FOVvalueTarget = FOV_XspeedYfov.Evaluate(lerpValueSpeed);
            camera.fieldOfView = TruncateFloat(Mathf.Lerp(MinCameraFOV, MaxCameraFOV, FOVvalueTarget), 2);

            float curveValueHeight = DOLLY_XspeedYHeightDolly.Evaluate(lerpValueSpeed);
            vehicleCamera.SpeedFeedBackCameraHeightOffset = TruncateFloat(Mathf.Lerp(0, -CameraHeightOffset, curveValueHeight), 2);
        }
        else
        {
            // Corrections for the Dolly distance
            vehicleCamera.SpeedFeedBackCameraHeightOffset = 0;
        }
    }

    void ApplyCameraDistance(float currentAcelerationForce)
    {
    }

    /// <summary>
    /// Camera shake effect depending on the speed.
    /// </summary>
    /// <param name="doShake"></param>
    /// <param name="currentSpeed"></param>
    void Shake(bool doShake, float currentSpeed)
    {
        if (doShake)
        {
            shaking = true;
            float lerpValueShake = Mathf.InverseLerp(minSpeedForShaking, maxSpeedForShaking, currentSpeed);
            // The curve is read at the raw speed, and its result is capped by how far speed lies
            // between minSpeedForShaking and maxSpeedForShaking: at 230 with limits 160 and 300
            // the cap is 0.5, so the random offset stays within half of magnitude.
            atenuation = Mathf.Clamp(speedXAtenuationY.Evaluate(currentSpeed), 0, lerpValueShake);
            pivot.transform.localPosition = originalPivotPos + Random.insideUnitSphere * atenuation * magnitude;
        }
        else
        {
            // The shaking flag makes the pivot return to its rest position just once when speed
            // drops below the threshold.
            if (shaking)
            {
                pivot.transform.localPosition = originalPivotPos;
                shaking = false;
            }
        }
    }

    public float TruncateFloat(float value, int precision)
    {
        // Truncates toward zero at the given number of decimals: 54.567 with precision 2 becomes
        // 54.56, and -0.356 becomes -0.35.
        float mathDiviser = Mathf.Pow(10, precision);
        int truncateValue = (int)System.Math.Truncate(mathDiviser * value);
        return truncateValue / mathDiviser;
    }
}
