using UnityEngine;

/// <summary>
/// Trunk capacity of the shown car now and after the next upgrade, as text and bar segments.
/// </summary>
public class GUIWdCarProgressUpgradesTrunk : MonoBehaviour
{
    public UILabel lbSize;
    public UILabel lbNextSize;
    public UISprite fillBarCurrent;
    public UISprite fillBarNext;

    public void UpdateInfo(CarInfo carInfo)
    {
        CarTrunkChronometer chrono = carInfo.carTrunkChronometer;
        float segments = chrono.GetHighLevelFill();
        lbSize.text = chrono.trunk.size.ToString();
        lbNextSize.text = chrono.GetNextLevelTrunk().size.ToString();
        fillBarCurrent.fillAmount = chrono.GetLevelFill() / segments;
        fillBarNext.fillAmount = chrono.GetNextLevelFill() / segments;
    }
}
