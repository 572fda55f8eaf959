/*
 * Shows an already formatted time until the next rewind in one label.
 */
using UnityEngine;

public class GUITimerNextRewind : MonoBehaviour {

	public UILabel lbCrono;

	public void UpdateGUI(string timeToNextRewindFormatted)
	{
		lbCrono.text = timeToNextRewindFormatted;
	
	}
}
