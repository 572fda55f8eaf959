/*
 * Keeps the speed unit toggles in step with the saved setting and stores the unit when the active
 * toggle changes.
 */
using UnityEngine;

public class GUIWdPlayerSettingsUnits : MonoBehaviour
{
	//-------------------------------------------------------------------------------------------
	public GUIWdToggleUnits[] toggleUnit;
	//-------------------------------------------------------------------------------------------
	public GUILabelSelectedColor guiLabelSelectedColor;
	//-------------------------------------------------------------------------------------------
	void OnEnable()
	{
		foreach(GUIWdToggleUnits t in toggleUnit)
		{
			t.Initialize();
		}
	}
	//-------------------------------------------------------------------------------------------
	public void OnValueChange()
	{
		// Reads the active toggle of group 1. The unit is only stored; unlike quality, no apply
		// step follows.
		GUIWdToggleUnits t = UIToggle.GetActiveToggle(1) as GUIWdToggleUnits;

		if(t != null)
		{
			ManagerPlayerSettigns.instance.units = t.units;
			Logger.Log("Unidades: " + t.units);
			UpdateLabelColor(t.units);
		}
		
	}

	private void UpdateLabelColor(Units units)
	{
		// KMH passes true and MPH passes false; any other value leaves the label color unchanged.
		switch (units)
		{
		case Units.KMH:
			guiLabelSelectedColor.UpdateLabelColor(true);
			break;
		case Units.MPH:
			guiLabelSelectedColor.UpdateLabelColor(false);
			break;
		}
	}
}
