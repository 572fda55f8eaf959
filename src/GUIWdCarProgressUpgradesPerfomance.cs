using UnityEngine;

/// <summary>
/// Performance bars of the shown car: now, and after the next upgrade.
/// </summary>
public class GUIWdCarProgressUpgradesPerfomance : MonoBehaviour
{
    public UISprite fillBarCurrent;
    public UISprite fillBarNext;

    public void UpdateInfo(CarInfo carInfo)
    {
        CarProgressController progress = carInfo.carProgress;
        fillBarCurrent.fillAmount = (float)progress.level / progress.GetHighLevel();
        fillBarNext.fillAmount = (float)Mathf.Min(progress.level + 1, progress.GetHighLevel()) / progress.GetHighLevel();
    }
}
