/*
 * Holds a separate material list per traffic vehicle type and hands out a random paint for a
 * requested type. The switch selects the list matching the TrafficCarType value, and the integer
 * Random.Range, whose upper bound is exclusive, picks each index in that list with equal chance.
 */
using UnityEngine;

public class TrafficCarPaintsPool : MonoBehaviour
{
    public Material[] berlinaCarMaterials;
    public Material[] banCarMaterials;
    public Material[] suvCarMaterials;
    public Material[] pickupCarMaterials;
    public Material[] truckCarMaterials;
    public Material[] busCarMaterials;

    public Material GetRandomTrafficCarPaint(TrafficCarType car)
    {
        int randomValue = 0;
        switch (car)
        {
            case TrafficCarType.ban:
                randomValue = Random.Range(0, banCarMaterials.Length);
                return banCarMaterials[randomValue];
            case TrafficCarType.berlina:
                randomValue = Random.Range(0, berlinaCarMaterials.Length);
                return berlinaCarMaterials[randomValue];
            case TrafficCarType.bus:
                randomValue = Random.Range(0, busCarMaterials.Length);
                return busCarMaterials[randomValue];
            case TrafficCarType.pickup:
                randomValue = Random.Range(0, pickupCarMaterials.Length);
                return pickupCarMaterials[randomValue];
            case TrafficCarType.suv:
                randomValue = Random.Range(0, suvCarMaterials.Length);
                return suvCarMaterials[randomValue];
            case TrafficCarType.truck:
                randomValue = Random.Range(0, truckCarMaterials.Length);
                return truckCarMaterials[randomValue];
            // Any enum value without a matching case yields null, so callers may receive no
            // material.
            default:
                return null;
        }
    }
}
