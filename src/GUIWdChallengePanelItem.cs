/*
 * Shows a roulette prize's currency icon and color, and switches the frame and icon to a highlight
 * color while the item is selected.
 */
using UnityEngine;

public class GUIWdChallengePanelItem : MonoBehaviour {

	public UISprite prizeFrame;
	public UILabel prizeIcon;

	/// <summary>
	/// Keeps the prize's icon and color so ItemSelected can restore them on deselect; UpdatePrizes
	/// must run before ItemSelected for this to hold real values.
	/// </summary>
	private GUIUtils.IconAndColor lastIconAndColor;

	public void UpdatePrizes(RoulettePrize roulettePrice) {
		lastIconAndColor = Singleton<GUIUtils>.instance.GetCurrencyIconAndColor(roulettePrice.prizeType);
		prizeIcon.text = lastIconAndColor.icon;
		prizeFrame.color = lastIconAndColor.color;
		prizeIcon.color = lastIconAndColor.color;
	}

	public void ItemSelected(bool selected){
		if (!selected) {
			prizeFrame.color = prizeIcon.color = lastIconAndColor.color;
		}else{
			prizeFrame.color = prizeIcon.color = Singleton<GUIUtils>.instance.MisionVerdeMuyBorde;
		}
	}

}
