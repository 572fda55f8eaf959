using UnityEngine;

/// <summary>
/// Garage level card of the shown car: level over maximum and a fill bar.
/// </summary>
public class GUIWdCarProgress : MonoBehaviour
{
    public UILabel lbLevel;
    public UISprite fillBar;

    public void UpdateInfo(CarInfo carInfo)
    {
        CarProgressController progress = carInfo.carProgress;
        lbLevel.text = progress.level + "/" + progress.GetHighLevel();
        fillBar.fillAmount = (float)progress.level / progress.GetHighLevel();
    }
}
