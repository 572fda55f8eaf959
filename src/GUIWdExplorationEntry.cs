/*
 * Base for exploration progress rows. A subclass counts a total and a finished amount and passes
 * both to UpdateGUI, which writes an "amount / total" label, fills the bar by their ratio and
 * turns the background red once everything is done.
 */
using UnityEngine;

/* ==================================================================== */
public abstract class GUIWdExplorationEntry : MonoBehaviour {
	/* ---------------------------------------------------------------- */
	public UILabel lbProgress;
	public UISprite spProgressBar;
	public UISprite spBackground;

	/* ---------------------------------------------------------------- */
	protected float normalizedProgress;

	/* ---------------------------------------------------------------- */
	protected virtual void UpdateGUI(int total, int amount) {
		// The 1f factor forces float division; for example, 3 of 4 gives 0.75 instead of the
		// integer result 0.
		normalizedProgress = 1f * amount / total;

		// The total != 0 check keeps an empty list from being shown as complete.
		if (amount >= total && total != 0) {
			// Complete! --> turn red
			spBackground.color = Singleton<GUIUtils>.instance.RojoPrincipal;
		}

		lbProgress.text = amount + " / " + total;

		spProgressBar.fillAmount = normalizedProgress;
	}

}
