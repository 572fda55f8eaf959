/*
 * Workshop controller for the window color. The choice is kept in CarColorsInfo.windowColor and
 * painted with SetWindowColor. Applying stores and paints it, while UpdateColor only paints it.
 * NotApplyChanges paints the stored window color again, so an unapplied preview is dropped. The
 * tones come from ManagerWorkshop's WindScreenRange.
 */
using UnityEngine;

public class ControllerWorkshopWindow : ControllerWorkshop {

    public void ApplyChanges(CarStatus carStatus, CarColorsInfo carColorsInfo, ColorInfo colorInfoSelected)
    {
        carColorsInfo.windowColor = colorInfoSelected;

        UpdateColor(carStatus, colorInfoSelected);

    }

    public void NotApplyChanges(CarStatus carStatus, CarColorsInfo carColorsInfo)
    {
        UpdateColor(carStatus, carColorsInfo.windowColor);
    }

    public ColorInfo ColorDefault(CarInfo carInfo)
    {
        return carInfo.carVisualsConfiguration.colorConfiguration.defaultColors.windowColor;
    }

    public ColorInfo CurrentCarColor(CarColorsInfo carColorsInfo)
    {
        return carColorsInfo.windowColor;
    }

    public void UpdateApplyButton(CarColorsInfo carColorsInfo, ColorInfo colorInfoSelected, UIWidget wdApplyButton)
    {
        // Hides the apply button when the selection matches the stored window color; otherwise the
        // button is left untouched.
        if (carColorsInfo.windowColor.Equals(colorInfoSelected))
            wdApplyButton.gameObject.SetActive(false);
    }

    public void UpdateColor(CarStatus carStatus, ColorInfo colorInfoSelected)
    {
        carStatus.SetWindowColor(colorInfoSelected);
    }

    public WorkShopValues CurrentRangeColor()
    {
        return ManagerWorkshop.instance.WindScreenRange;
    }
}
