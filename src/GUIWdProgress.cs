/*
 * Switches between three progress views: daily tasks, the cars grid and the exploration grid. Each
 * Show method first hides all views and unpresses every button, then activates one view and
 * presses its button. After any Show call, only one view is active.
 */
using UnityEngine;

public class GUIWdProgress : MonoBehaviour {

	public UIWidget wdProgressSelector;

	public UIWidget wdDailyTask;
	public UIWidget wdCarsGrid;
  public UIWidget wdExplorationGrid;

  public GUIwdProgressButtonColors dailyTaskProgressButtonColor;
	public GUIwdProgressButtonColors carsGridProgressButtonColor;
	public GUIwdProgressButtonColors explorationProgressButtonColor;
	
	
	/// <summary>
	/// Resets every view and button color; each Show method relies on this running before it
	/// activates its own view.
	/// </summary>
	private void HideAll(){
		wdDailyTask.gameObject.SetActive(false);
		wdCarsGrid.gameObject.SetActive(false);
    wdExplorationGrid.gameObject.SetActive(false);

    dailyTaskProgressButtonColor.ColorBottonUnpressed();
		carsGridProgressButtonColor.ColorBottonUnpressed();
		explorationProgressButtonColor.ColorBottonUnpressed();
	}

	public void ShowCarProgress() {
		HideAll();
		carsGridProgressButtonColor.ColorBottonPressed();
		wdCarsGrid.gameObject.SetActive(true);
	}
	
	public void ShowDailyProgress() {
		HideAll();
		dailyTaskProgressButtonColor.ColorBottonPressed();
		wdDailyTask.gameObject.SetActive(true);
	}

  /// <summary>
  /// GUIPnPlayerProgress.OpenExplorationProgress also calls this.
  /// </summary>
  public void ShowExplorationProgress() {
    HideAll();
    explorationProgressButtonColor.ColorBottonPressed();
    wdExplorationGrid.gameObject.SetActive(true);
  }
}
