/*
 * Base class for widgets that show what a car needs to unlock or upgrade. Subclasses implement
 * display, purchase and unlock, while _upgrade raises the stored car's level by one.
 */
using UnityEngine;

public abstract class GUIWdCarLockedRequirement : MonoBehaviour
{
    [Header("Widgets Elements")]
    public UIWidget wdRequirementEnable;
    public UIWidget wdRequirementHover;


    [Header("UI Elements")]
    public UILabel amount;


    [HideInInspector]
    public CarInfo currentCarInfo;

    public abstract void UpdateInfo(CarInfo carInfo);

    public abstract void LoadPriceRequirement(params Price[] price);

    public abstract void Purchase();

    public void _upgrade()
    {
        currentCarInfo.carProgress.IncreaseLevel();
    }
    public abstract void _unlock();
}
