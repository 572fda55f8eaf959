/*
 * Holds level and experience labels and progress bar sprites, and calls UpdateGUI each time it is
 * enabled.
 */
using UnityEngine;

public class GUIWdPlayerLevelProgress : MonoBehaviour {
	
	[Header("GUI References")]
	public UILabel lbCurrentLevel;
	public UILabel lbCurrentLevelCircle;
	public UILabel lbNextLevel;
	public UILabel lbExperience;
	public UISprite spExperienceProgressBar;
	public UISprite spExperienceProgressBarFill;
	
	void OnEnable () {
		UpdateGUI();
	}
	
	
	
	public void UpdateGUI(){
	}
	
}
