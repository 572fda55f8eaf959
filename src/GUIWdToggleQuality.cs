/*
 * A toggle bound to one quality level: Initialize turns it on exactly when that level is the saved
 * setting.
 */
using UnityEngine;


public class GUIWdToggleQuality : UIToggle
{
	//-------------------------------------------------------------------------------------------
	public Quality quality;
	//-------------------------------------------------------------------------------------------
	public void Initialize()
	{
		value = quality == ManagerPlayerSettigns.instance.quality;
	}
}
