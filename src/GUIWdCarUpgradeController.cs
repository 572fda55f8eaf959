using UnityEngine;

/// <summary>
/// Upgrade area of the shown car: the affordable or unaffordable state, or the max-level mark.
/// </summary>
public class GUIWdCarUpgradeController : MonoBehaviour
{
    public UIWidget wdCanUpgrade;
    public UIWidget wdCannotUpgrade;
    public UIWidget wdMaxLevel;

    public void UpdateInfo(CarInfo carInfo)
    {
        bool max = carInfo.carProgress.isHighLevel();
        bool can = carInfo.carProgress.CanUpgrade();
        NGUITools.SetActive(wdMaxLevel.gameObject, max);
        NGUITools.SetActive(wdCanUpgrade.gameObject, !max && can);
        NGUITools.SetActive(wdCannotUpgrade.gameObject, !max && !can);
    }
}
