using UnityEngine;
using System;

/// <summary>
/// Garage trunk card of the shown car: contents, cooldown, reward, and the claim button (a full trunk only).
/// </summary>
public class GUIWdCarTrunkMain : MonoBehaviour
{
    public UILabel lbAmount;
    public UILabel lbTimeLeft;
    public UILabel lbReward;
    public UISprite fillBar;
    public UIWidget wdClaimButton;

    CarInfo carInfo;

    public void UpdateInfo(CarInfo carInfo)
    {
        this.carInfo = carInfo;
        UpdateGUI();
    }

    void Update()
    {
        if (carInfo != null) UpdateGUI();
    }

    void UpdateGUI()
    {
        CarTrunkChronometer chrono = carInfo.carTrunkChronometer;
        lbAmount.text = chrono.amount + "/" + chrono.trunk.size;
        fillBar.fillAmount = chrono.trunk.size > 0 ? (float)chrono.amount / chrono.trunk.size : 0f;
        lbTimeLeft.text = chrono.timeLeft > 0 ? Converter.SecondsToHhMmSs(Math.Ceiling(chrono.timeLeft)) : string.Empty;
        lbReward.text = GetReward().amount.ToString("N0", Singleton<GUIUtils>.instance.ci);
        NGUITools.SetActive(wdClaimButton.gameObject, carInfo.IsUnlock() && chrono.IsFull());
    }

    /// <summary>
    /// The items held, turned into hard currency at the insignia rate.
    /// </summary>
    Price GetReward()
    {
        return new Price(carInfo.carTrunkChronometer.amount * Singleton<EconomyManager>.instance.carDAO.GetConversionFactorBadgesSC(), CurrencyType.HARD_CURRENCY);
    }

    public void Claim()
    {
        if (carInfo == null || !carInfo.IsUnlock() || !carInfo.carTrunkChronometer.IsFull()) return;
        carInfo.carTrunkChronometer.Claim(GetReward());
        UpdateGUI();
    }
}
