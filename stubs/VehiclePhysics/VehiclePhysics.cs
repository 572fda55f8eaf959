// Stand-in for the vehicle physics package (RVP-style car components with the project's additions): plain components holding values, and plain motion
// from the pedals and the wheel (no friction, suspension or collisions); what code sets on the rigidbody stays until the pedals or the wheel change it.
using System;
using UnityEngine;

public class VehicleParent : MonoBehaviour
{
    [NonSerialized] public Rigidbody rb;
    public Motor engine;
    [NonSerialized] public Wheel[] wheels = new Wheel[0];
    [NonSerialized] public int groundedWheels;
    [NonSerialized] public float velMag;
    [NonSerialized] public Vector3 localVelocity, localAngularVel;
    [NonSerialized] public bool crashing, reversing, performingBurnout, boostButton;
    [NonSerialized] public float accelInput, brakeInput, steerInput, ebrakeInput;
    public float cameraDistanceChange, cameraHeightChange;
    public float topSpeed { get; set; }

    void Awake() { rb = GetComponent<Rigidbody>(); wheels = GetComponentsInChildren<Wheel>(); }

    // Gas raises and brake lowers the speed along the car's forward (below zero it reverses) up to its top speed, the wheel turns the car while
    // it moves, and the velocity moves it; then reads back the rigidbody and the wheels.
    void FixedUpdate()
    {
        if (rb)
        {
            float dt = Time.fixedDeltaTime, speed = Vector3.Dot(rb.velocity, transform.forward);
            if (accelInput != brakeInput) rb.velocity = transform.forward * Mathf.Clamp(speed + (accelInput - brakeInput) * 5 * dt, -topSpeed, topSpeed);
            if (steerInput != 0)
            {
                Quaternion turn = Quaternion.Euler(0, steerInput * speed * 3 * dt, 0);
                (transform.rotation, rb.velocity) = (turn * transform.rotation, turn * rb.velocity);
            }
            transform.position += rb.velocity * dt;
            velMag = rb.velocity.magnitude;
            localVelocity = transform.InverseTransformDirection(rb.velocity);
            localAngularVel = transform.InverseTransformDirection(rb.angularVelocity);
            reversing = localVelocity.z < -0.1f;
            performingBurnout = accelInput > 0 && brakeInput > 0 && velMag < 1;
        }
        groundedWheels = Array.FindAll(wheels, w => w && w.grounded).Length;
    }

    public void SetAccel(float f) => accelInput = f;
    public void SetBrake(float f) => brakeInput = f;
    public void SetSteer(float f) => steerInput = f;
    public void SetEbrake(float f) => ebrakeInput = f;
    public void SetBoost(bool b) => boostButton = b;
    public void ResetInputs() { accelInput = brakeInput = steerInput = ebrakeInput = 0; boostButton = false; }
}

public class Motor : MonoBehaviour
{
    public float power = 1;
}

public class GasMotor : Motor
{
    public AnimationCurve torqueCurve;
    public DriveForce[] outputDrives;
    public GearboxTransmission transmission;

    // The needle follows the car's speed against its top speed.
    public float CalculateVisualRPMZeroOne()
    {
        VehicleParent vp = GetComponentInParent<VehicleParent>();
        return vp && vp.topSpeed > 0 ? Mathf.Clamp01(vp.velMag / vp.topSpeed) : 0;
    }
}

public class DriveForce : MonoBehaviour { }

public class Transmission : MonoBehaviour
{
    public DriveForce[] outputDrives;
}

[Serializable]
public class Gear
{
    public float ratio;
}

public class GearboxTransmission : Transmission
{
    public Gear[] gears;
    public int currentGear;

    // Shifts with the car's speed: neutral within half a metre a second of a standstill, reverse below, else the lowest gear whose share of the top speed
    // (top gear's ratio over its own) is not below it.
    void FixedUpdate()
    {
        VehicleParent vp = GetComponentInParent<VehicleParent>();
        float v = vp.localVelocity.z, top = gears[gears.Length - 1].ratio;
        int i = Array.FindIndex(gears, g => v < -0.5f ? g.ratio < 0 : v < 0.5f ? g.ratio == 0 : g.ratio > 0 && v * g.ratio <= vp.topSpeed * top);
        currentGear = i < 0 ? gears.Length - 1 : i;
    }
}

public class ContinuousTransmission : Transmission
{
    public float maxRatio;
}

public class Wheel : MonoBehaviour
{
    public bool grounded = true;
    public float tireRadius = 0.35f, forwardFriction = 1, sidewaysFriction = 1;
}

public class Suspension : MonoBehaviour
{
    public Wheel wheel;
    public float steerAngle;
    void Awake() { if (!wheel) wheel = GetComponentInChildren<Wheel>(); }
}

public class MobileInput : MonoBehaviour
{
    public float accel, brake, steer, ebrake;
    public void SetAccel(float f) => accel = f;
    public void SetBrake(float f) => brake = f;
    public void SetSteer(float f) => steer = f;
    public void SetEbrake(float f) => ebrake = f;
    public void ResetInput() => accel = brake = steer = ebrake = 0;
}

// On the car: passes the touch controls (MobileInput) to its VehicleParent each frame while enabled.
public class MobileInputGet : MonoBehaviour
{
    VehicleParent vp;
    MobileInput setter;

    void Start() { vp = GetComponent<VehicleParent>(); setter = FindObjectOfType<MobileInput>(); }

    void Update()
    {
        if (!vp || !setter) return;
        vp.SetAccel(setter.accel);
        vp.SetBrake(setter.brake);
        vp.SetSteer(setter.steer);
        vp.SetEbrake(setter.ebrake);
    }

    public void ResetInputs() { if (setter) setter.ResetInput(); }
}

public class VehicleDamage : MonoBehaviour
{
    public float damage;
    public void Repair_opt() => damage = 0;
}

public class DetachablePart : MonoBehaviour { }

public class TireMarkCreate : MonoBehaviour
{
    public static bool disableOnStart;
}

public class TimeMaster : MonoBehaviour
{
    public static float inverseFixedTimeFactor => Time.fixedDeltaTime / 0.01f;
}

public class StuntManager : MonoBehaviour
{
    public static float driftConnectDelayStatic;
    public static Stunt[] rollStuntsStatic = new Stunt[0];
    public float driftConnectDelay;
    public Stunt[] rollStunts;

    // The scene's values become the statics that the game reads.
    void Start() { driftConnectDelayStatic = Mathf.Abs(driftConnectDelay); rollStuntsStatic = rollStunts; }
}

[Serializable]
public class Stunt
{
    public string name;
    public Vector3 rotationAxis;
    public float precision = 0.8f, angleThreshold;
    [NonSerialized] public float progress;
    public Stunt() { }
    public Stunt(Stunt s) { name = s.name; rotationAxis = s.rotationAxis; precision = s.precision; angleThreshold = s.angleThreshold; }
}
