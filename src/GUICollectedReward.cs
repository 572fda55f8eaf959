/*
 * Both Init methods show their own sprite and hide the other one, so one notification instance can
 * be reused for either kind without being rebuilt.
 */
using UnityEngine;

// Icon of the HUD's bottom notification: a bull's-eye tinted by its tier, or the upgrade kit.
public class GUICollectedReward : MonoBehaviour
{
    public UISprite spBulleye;
    public UISprite spKit;

    public void InitCollectable(BulleyeInfo info)
    {
        NGUITools.SetActive(spBulleye.gameObject, true);
        NGUITools.SetActive(spKit.gameObject, false);
        // A NONE type matches no case and keeps whatever colour the sprite already had, which may
        // come from an earlier bull's-eye.
        switch (info.type)
        {
            case BulleyesRewardType.BRONZE:
                spBulleye.color = Singleton<GUIUtils>.instance.BulleyeBronce;
                break;
            case BulleyesRewardType.SILVER:
                spBulleye.color = Singleton<GUIUtils>.instance.BulleyeSilver;
                break;
            case BulleyesRewardType.GOLD:
                spBulleye.color = Singleton<GUIUtils>.instance.BulleyeGold;
                break;
        }
    }

    public void InitKitUpgrade()
    {
        NGUITools.SetActive(spBulleye.gameObject, false);
        NGUITools.SetActive(spKit.gameObject, true);
    }
}
