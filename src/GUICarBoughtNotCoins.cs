/*
 * Shows a car's sprite, named after the car itself, and its IR after an "IR " prefix.
 */
using UnityEngine;

public class GUICarBoughtNotCoins : MonoBehaviour {
    public UISprite spCar;
    public UILabel lbIRInfo;

    public void UpdateInfo(CarInfo carInfo)
    {
        spCar.spriteName = "" + carInfo.name;
        lbIRInfo.text = "IR " + carInfo.IR;
    }
}
