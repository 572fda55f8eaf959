/*
 * Writes one speed value into a UI label using the float's default string form.
 */
using UnityEngine;

public class Gui_RadarPartialSpeedEntry : MonoBehaviour 
{	    
	public UILabel speedLabel;

	public void UpdateSpeedLabel(float speed)
	{
		speedLabel.text = "" + speed;
	}
}
