/*
 * Applies an upgrade percentage once to a vehicle's physics: engine power, gear ratios, extra
 * downforce while airborne and wheel friction. It then refreshes the car's max speed and disables
 * itself. Initialize reads the first tier of the shared constants plus a per-car row chosen from
 * the car id. It expects a VehicleParent, Rigidbody and SimulateGravity on this object, a GasMotor
 * engine with a GearboxTransmission, and a CarStatus in the children.
 */
using UnityEngine;

public class UpgradeManager : MonoBehaviour
{
    [Range(0,100)]
    public float upgradePercentage;
    public int ir = 0;

    private Rigidbody rb;
    private VehicleParent vp;

    public Wheel[] frontWheels;
    public Wheel[] rearWheels;

    private SimulateGravity gravity;

    [Range(1, 4)]
    public int carNumber = 1;

    private float gearboxDivider = 1f;

    public void Initialize(int carID, float upgradePerc)
    {
        // Maps ids onto 1 to 4: id 6 gives 2, and id 8 gives 0, which becomes 4.
        carNumber = carID % 4;

        if (carNumber == 0)
        {
            carNumber = 4;
        }


        upgradePercentage = upgradePerc;

        // At 50 percent, power is 0.725, the divider is 1.1 plus car 2's bonus of 0.02 (1.12), and
        // downforce is 175; Mathf.Lerp clamps, so values past 100 act as 100.
        float currentUpgrade = upgradePercentage / 100f;

        EnginePerformanceValues engineAndTransmissionValues = UpgradeManagerConstants.enginePerformanceValues[0];
        WheelFrictionValues wheelValues = UpgradeManagerConstants.wheelFrictionValues[0];
        CarParametersInsideTier carParameters = UpgradeManagerConstants.carParametersInsideTier[carNumber - 1];

        vp = GetComponent<VehicleParent>();
        rb = GetComponent<Rigidbody>();
        rb.drag = engineAndTransmissionValues.drag;

        // Set peformance values
        //car
        GasMotor gasMotor = vp.engine as GasMotor;
        gasMotor.power = Mathf.Lerp(engineAndTransmissionValues.stockPower, engineAndTransmissionValues.upgradedPower, currentUpgrade);

        //transmission
        GearboxTransmission gearboxTransmission = gasMotor.transmission as GearboxTransmission;

        gearboxDivider = Mathf.Lerp(1, engineAndTransmissionValues.maxGearDivider, currentUpgrade);
        gearboxDivider += carParameters.gearBoxBonus;

        DivideGears(gearboxTransmission, gearboxDivider);

        // applying gravity
        gravity = GetComponent<SimulateGravity>();
        gravity.force = Mathf.Lerp(UpgradeManagerConstants.gravityValueA, UpgradeManagerConstants.gravityValueB, currentUpgrade);

        // Set new material friction values
        UpgradeWheels(currentUpgrade, wheelValues.maxTireFriction, wheelValues, carParameters);

        vp.GetComponentInChildren<CarStatus>().CalculateMaxSpeed();

        enabled = false;
    }

    private void DivideGears(GearboxTransmission transmission, float divider)
    {
        // The negated test also rejects NaN.
        if (!(divider > 0f))
        {
            Debug.LogError("Gearbox Divider is 0 or negative. Could not divide gears");
            return;
        }

        // Ratios are divided in place, so each call divides them again; a ratio of 3 with a
        // divider of 1.12 becomes about 2.68.
        foreach (Gear gear in transmission.gears)
        {
            gear.ratio = gear.ratio / divider;
        }
    }

    private void UpgradeWheels(float percentage01, float maxFriction, WheelFrictionValues wheelValues, CarParametersInsideTier carParameters)
    {
        foreach (Wheel wheel in frontWheels)
        {
            wheel.forwardFriction = wheelValues.frontWheelForwardFriction;
            wheel.sidewaysFriction = wheelValues.rearWheelSidewaysFriction;
        }

        foreach (Wheel wheel in rearWheels)
        {
            wheel.forwardFriction = wheelValues.rearWheelForwardFriction;
            wheel.sidewaysFriction = wheelValues.rearWheelSidewaysFriction;
        }
    }
}
