/*
 * A toggle bound to one speed unit: Initialize turns it on exactly when that unit is the saved
 * setting.
 */
using UnityEngine;


public class GUIWdToggleUnits : UIToggle
{
	//-------------------------------------------------------------------------------------------
	public Units units;
	//-------------------------------------------------------------------------------------------
	public void Initialize()
	{
		value = units == ManagerPlayerSettigns.instance.units;
	}
}
