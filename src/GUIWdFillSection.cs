/*
 * Draws one section of a fill bar by giving three sprites the same fill amount.
 */
using UnityEngine;

public class GUIWdFillSection : MonoBehaviour {
	
	public UISprite spFill;
	public UISprite spFillShadow;
	public UISprite spBars;

	public void UpdateGUI(float fillAmount)
	{
		// All three layers share one value so the shadow and bar overlay stay in step with the
		// fill.
		spFill.fillAmount = fillAmount;
		spFillShadow.fillAmount = fillAmount;
		spBars.fillAmount = fillAmount;
	}
}
