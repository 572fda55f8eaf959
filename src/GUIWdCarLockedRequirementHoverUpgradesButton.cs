using UnityEngine;

/// <summary>
/// Upgrade button shown while the next upgrade cannot be paid; a tap goes to billing, which
/// reports the missing currency.
/// </summary>
public class GUIWdCarLockedRequirementHoverUpgradesButton : MonoBehaviour
{
    CarInfo carInfo;

    public void UpdateInfo(CarInfo carInfo)
    {
        this.carInfo = carInfo;
        NGUITools.SetActive(gameObject, carInfo.IsUnlock() && !carInfo.carProgress.isHighLevel() && !carInfo.carProgress.CanUpgrade());
    }

    public void Purchase()
    {
        Singleton<GUIAudioController>.instance.PlayAudioClip(GUIAudioClip.disabledClic);
        Singleton<ManagerBilling>.instance.Buy(carInfo.carProgress.IncreaseLevel, carInfo.carProgress.GetNextLevel().prices);
    }
}
