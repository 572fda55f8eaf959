/*
 * Workshop controller for the rim color. The choice is kept in CarColorsInfo.rimColor and painted
 * with SetRimsColor. ApplyChanges stores and paints it, and UpdateColor paints it without storing.
 * NotApplyChanges repaints the stored rim color, which discards an unapplied preview. The tones
 * come from ManagerWorkshop's WheelCoverRange.
 */
using UnityEngine;

public class ControllerWorkshopRims : ControllerWorkshop {

    public void ApplyChanges(CarStatus carStatus, CarColorsInfo carColorsInfo, ColorInfo colorInfoSelected)
    {
        carColorsInfo.rimColor = colorInfoSelected;

        UpdateColor(carStatus, colorInfoSelected);

    }

    public void NotApplyChanges(CarStatus carStatus, CarColorsInfo carColorsInfo)
    {
        UpdateColor(carStatus, carColorsInfo.rimColor);
    }

    public ColorInfo ColorDefault(CarInfo carInfo)
    {
        return carInfo.carVisualsConfiguration.colorConfiguration.defaultColors.rimColor;
    }

    public ColorInfo CurrentCarColor(CarColorsInfo carColorsInfo)
    {
        return carColorsInfo.rimColor;
    }

    public void UpdateApplyButton(CarColorsInfo carColorsInfo, ColorInfo colorInfoSelected, UIWidget wdApplyButton)
    {
        // The apply button is hidden only when the selection matches the stored rim color; it is
        // never shown from here.
        if (carColorsInfo.rimColor.Equals(colorInfoSelected))
            wdApplyButton.gameObject.SetActive(false);
    }

    public void UpdateColor(CarStatus carStatus, ColorInfo colorInfoSelected)
    {
        carStatus.SetRimsColor(colorInfoSelected);
    }

    public WorkShopValues CurrentRangeColor()
    {
        return ManagerWorkshop.instance.WheelCoverRange;
    }
}
