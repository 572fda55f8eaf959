/*
 * Fills the car-bought popup. The car sprite is picked by name from the car's ID, so ID 7 gives
 * "CarIconAlpha_7", and the label shows the car's IR.
 */
using UnityEngine;

public class GUICarBought : MonoBehaviour {
    public UISprite spCar;
    public UILabel lbIRInfo;
    public UISprite spIRTier;
    public UISprite spIRDegradedTier;
    public UIWidget wdGoToGameTutorial;
    public UIWidget wdClosePopupButton;
    public UIPanel pnCarBought;

    public void UpdateInfo(CarInfo carInfo)
    {
        spCar.spriteName = "CarIconAlpha_" + carInfo.ID.ToString();
        lbIRInfo.text = carInfo.IR.ToString();
    }
}
