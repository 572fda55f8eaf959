/// <summary>
/// Paint rules for one car part in the workshop: preview, apply, revert and the part's colours.
/// </summary>
public interface ControllerWorkshop
{
    void UpdateColor(CarStatus carStatus, ColorInfo colorInfoSelected);
    void ApplyChanges(CarStatus carStatus, CarColorsInfo carColorsInfo, ColorInfo colorInfoSelected);
    void NotApplyChanges(CarStatus carStatus, CarColorsInfo carColorsInfo);
    ColorInfo ColorDefault(CarInfo carInfo);
    ColorInfo CurrentCarColor(CarColorsInfo carColorsInfo);
    void UpdateApplyButton(CarColorsInfo carColorsInfo, ColorInfo colorInfoSelected, UIWidget wdApplyButton);
    WorkShopValues CurrentRangeColor();
}
