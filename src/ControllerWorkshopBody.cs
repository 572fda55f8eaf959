/*
 * Workshop controller for the body color. The chosen ColorInfo is stored in
 * CarColorsInfo.bodyColor and painted on the car through CarStatus. ApplyChanges stores and paints
 * the choice, UpdateColor only previews it, and NotApplyChanges paints the stored color again to
 * undo a preview. The tone range comes from ManagerWorkshop's bodyRange.
 */
using UnityEngine;

public class ControllerWorkshopBody : ControllerWorkshop {

    public void ApplyChanges(CarStatus carStatus, CarColorsInfo carColorsInfo, ColorInfo colorInfoSelected)
    {
        carColorsInfo.bodyColor = colorInfoSelected;

        UpdateColor(carStatus, colorInfoSelected);

    }

    public void NotApplyChanges(CarStatus carStatus, CarColorsInfo carColorsInfo)
    {
        UpdateColor(carStatus, carColorsInfo.bodyColor);
    }

    public ColorInfo ColorDefault(CarInfo carInfo)
    {
        return carInfo.carVisualsConfiguration.colorConfiguration.defaultColors.bodyColor;
    }

    public ColorInfo CurrentCarColor(CarColorsInfo carColorsInfo)
    {
        return carColorsInfo.bodyColor;
    }

    public void UpdateApplyButton(CarColorsInfo carColorsInfo, ColorInfo colorInfoSelected, UIWidget wdApplyButton)
    {        
        // Hides the apply button when the selection equals the stored body color; otherwise the
        // button keeps whatever state it had.
        if (carColorsInfo.bodyColor.Equals(colorInfoSelected))
            wdApplyButton.gameObject.SetActive(false);
    }

    public void UpdateColor(CarStatus carStatus, ColorInfo colorInfoSelected)
    {
        carStatus.SetBodyColor(colorInfoSelected);
    }

    public WorkShopValues CurrentRangeColor()
    {
        return ManagerWorkshop.instance.bodyRange;
    }
}
