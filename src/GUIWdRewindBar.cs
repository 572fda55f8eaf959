/*
 * Drives a segmented bar, where each segment is a GUIWdFillSection filled on its own.
 */
using UnityEngine;

public class GUIWdRewindBar : MonoBehaviour {
	
	public GUIWdFillSection[] sections;
	
	
	public void UpdateGUI(int section, float fillAmount)
	{
		// The section index is not checked; a value outside the array throws.
		sections [section].UpdateGUI (fillAmount);
	
	}

	public void Reset()
	{
		// Sets every segment to 0.
		foreach (GUIWdFillSection wfs in sections) {
			wfs.UpdateGUI(0);
		}
	}
}
