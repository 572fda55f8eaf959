/*
 * Static tuning tables read by UpgradeManager: per-tier wheel friction and engine values, per-car
 * parameters and the airborne downforce range. Each tier table holds a single entry, and
 * UpgradeManager reads index 0 of both.
 */
using UnityEngine;

public static class UpgradeManagerConstants
{
    public const float MAX_GEARS_DIVIDER = 1.2f;

    [Header("Factor base que afecta a los ratio de marchas de todos los coches")]
    public static float gearboxDividerSetter = 1f;

    [Header("Valores de Fricción de las Ruedas por Tier")]
    public static WheelFrictionValues[] wheelFrictionValues = new WheelFrictionValues[]
    {
        new WheelFrictionValues(5f, 4f, 4.5f, 4f, 1f)
    };

    [Header("Parametros del motor y la transmision por Tier")]
    public static EnginePerformanceValues[] enginePerformanceValues = new EnginePerformanceValues[]
    {
        new EnginePerformanceValues(0.65f, 0.8f, 1.2f, 0.015f, 2f)
    };

    [Header("Parametros del motor y la transmision por Tier")]
    public static CarParametersInsideTier[] carParametersInsideTier = new CarParametersInsideTier[]
    {
        new CarParametersInsideTier(1, 0f, 0.01f),
        new CarParametersInsideTier(2, 0f, 0.02f),
        new CarParametersInsideTier(3, 0f, 0.03f),
        new CarParametersInsideTier(4, 0f, 0.04f),
    };

    [Header("Valor base del RPMBiasCure para todos los coches")]
    public static float rearWheelsRpmBiasCurveStart = 0f;
    /// <summary>
    /// Downforce is 200 at 0 percent upgrade and falls to 150 at 100 percent.
    /// </summary>
    public static float gravityValueA = 200f;
    public static float gravityValueB = 150f;
}

public class WheelFrictionValues
{
    public float frontWheelForwardFriction;
    public float frontWheelSidewaysFriction;
    public float rearWheelForwardFriction;
    public float rearWheelSidewaysFriction;
    public float maxTireFriction;

    public WheelFrictionValues(float frontForwardF, float frontSideF, float rearForwardF, float rearSideF, float maxTireFriction)
    {
        frontWheelForwardFriction = frontForwardF;
        frontWheelSidewaysFriction = frontSideF;
        rearWheelForwardFriction = rearForwardF;
        rearWheelSidewaysFriction = rearSideF;
        this.maxTireFriction = maxTireFriction;
    }
}

public class EnginePerformanceValues
{
    public float stockPower;
    public float upgradedPower;
    public float maxGearDivider;
    public float drag;
    public float brakeForce;

    public EnginePerformanceValues(float engineStockPower, float engineUpgradedPower, float transmisionMaxGearDivider, float dragForce, float brakeForce)
    {
        this.stockPower = engineStockPower;
        this.upgradedPower = engineUpgradedPower;
        this.maxGearDivider = transmisionMaxGearDivider;
        this.drag = dragForce;
        this.brakeForce = brakeForce;
    }
}

public class CarParametersInsideTier
{
    public int carID;
    public float rearWheelsRpmBiasCurveStart;
    public float gearBoxBonus;

    public CarParametersInsideTier(int carID, float RpmBiasStart, float gearBoxBonus)
    {
        this.carID = carID;
        this.rearWheelsRpmBiasCurveStart = RpmBiasStart;
        this.gearBoxBonus = gearBoxBonus;
    }
}
