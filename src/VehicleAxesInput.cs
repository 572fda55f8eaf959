/*
 * Turns clamped steering, throttle, brake and handbrake values into calls on the MobileInput
 * component on the same object. These inputs are cleared when the game is unpaused. It also offers
 * helpers that zero the rigidbody's velocities and that lift and level the selected car along with
 * the camera.
 */
using UnityEngine;

public class VehicleAxesInput : MonoBehaviour
{
    public MobileInput currentMobileInput;
    private bool m_doReset;

    #region Values exposed
    public float MaxSteerAngle = 40;
    public bool continuousForwardAndReverse = true;
    public string steerAxis = "Horizontal";
    public string throttleAndBrakeAxis = "Vertical";
    public string handbrakeAxis = "Jump";
    public KeyCode resetVehicleKey = KeyCode.Return;
    #endregion

    #region Values moblie
    
    private const float STEP_INCREMENT = 0.0375f;
    private const float STEP_DECREMENT = 0.0375f;
    private const float STEP_HANDBRAKE = 1.02f / 24;

    private float gas;
    private float brakes;
    private float handbrake;
    private float dirLeft;
    private float dirRight;
    public Transform[] brakeLights;
    private Coroutine brakeLightsCoroutine;
    private bool isBraking;
    private bool isRight;
    private bool isLeft;
    private bool isGas;
    private bool isHandBrake;
    private float timeBreaking = 0.5f;
    public bool inputsAreBlocked;

    public float steerInput { get; set; }
    public float forwardInput { get; set; }
    public float reverseInput { get; set; }
    public float handbrakeInput { get; set; }
    #endregion

    #region Methods
    void OnEnable()
    {
        // Fetched again on every enable; the four setters skip their call when it is null.
        currentMobileInput = GetComponent<MobileInput>();
    }

    void Start()
    {
        // Subscribed in Start and removed in OnDestroy, so the handler stays attached while the
        // object is disabled.
        Scene2GameLogic.OnPause += Reset;
    }

    void OnDestroy()
    {
        Scene2GameLogic.OnPause -= Reset;
    }

    public void Reset(bool pause)
    {
        // Only the unpause call, with pause false, clears the inputs; pausing leaves them as they
        // are.
        if (!pause)
        {
            SetDir(0f);
            Handbrake(0f);
            Brake(0f);
            Gas(0f);
            // Zeroes the brake a second time, along with the touch flags and MobileInput's own
            // state.
            ResetAllTouchInput();
        }
    }

    public void ResetAllTouchInput()
    {
        Brake(0f);
        isRight = false;
        isLeft = false;
        isGas = false;
        isHandBrake = false;
        currentMobileInput.ResetInput();
    }

    public void ResetVelocities()
    {
        Rigidbody CarRigidbody = GetComponent<Rigidbody>();
        CarRigidbody.velocity = Vector3.zero;
        CarRigidbody.angularVelocity = Vector3.zero;
    }

    public void ResetCar()
    {
        Transform carTransform = Singleton<ManagerCarLoader>.instance.selectedCarTransform;
        VehicleAxesCameraController cameraControler = Camera.main.transform.GetComponent<VehicleAxesCameraController>();
        // In any camera mode other than FPS, the main camera rises 3 units along with the car.
        if (cameraControler != null && cameraControler.mode != VehicleAxesCameraController.CameraMode.FPS)
        {
            Vector3 pos = Camera.main.transform.position + Vector3.up * 3;
            Camera.main.transform.position = pos;
        }
        // Lifts the car 3 units and keeps only its yaw, so a tilted car is set upright; for
        // example, local Euler angles (30, 90, 10) become (0, 90, 0).
        carTransform.transform.position = new Vector3(carTransform.transform.position.x, carTransform.transform.position.y + 3f, carTransform.transform.position.z);
        carTransform.transform.localRotation = Quaternion.Euler(new Vector3(0, carTransform.transform.localRotation.eulerAngles.y, 0));
    }

    public void Gas(float gas)
    {
        // Throttle is clamped to the 0 to 1 range; for example, 1.4 becomes 1 and -0.2 becomes 0.
        float newGasInput = Mathf.Clamp(gas, 0, 1);
        if (currentMobileInput != null)
        {
            currentMobileInput.SetAccel(newGasInput);
        }
    }

    public void Handbrake(float eBrake)
    {
        float newEBrakeInput = Mathf.Clamp(eBrake, 0, 1);
        if (currentMobileInput != null)
        {
            currentMobileInput.SetEbrake(newEBrakeInput);
        }
    }

    public void SetDir(float steer)
    {
        // Only steering allows -1 to 1, so both directions fit in one value.
        float newDirInput = Mathf.Clamp(steer, -1, 1);
        if (currentMobileInput != null)
        {
            currentMobileInput.SetSteer(newDirInput);
        }
    }

    public void Brake(float brake)
    {
        float newBrakeInput = Mathf.Clamp(brake, 0, 1);
        if (currentMobileInput != null)
        {
            currentMobileInput.SetBrake(newBrakeInput);
        }
    }
    #endregion
}
