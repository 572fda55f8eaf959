/*
 * Shows one time value on a label, using the default float-to-string format.
 */
using UnityEngine;

public class Gui_SprintPartialTimeEntry : MonoBehaviour {
	
	public UILabel timeLabel;
	
	public void UpdateTimeLabel(float time){
		timeLabel.text = "" + time;
	}

}
