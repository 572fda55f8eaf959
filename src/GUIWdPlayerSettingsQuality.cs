/*
 * Keeps the quality toggles in step with the saved setting and applies a new quality when the
 * active toggle changes.
 */
using UnityEngine;

public class GUIWdPlayerSettingsQuality : MonoBehaviour
{
	//-------------------------------------------------------------------------------------------
	public GUIWdToggleQuality[] toggleQuality;
	//-------------------------------------------------------------------------------------------
	public GUILabelSelectedColor guiLabelSelectedColor;
	//-------------------------------------------------------------------------------------------
	void OnEnable()
	{
		foreach(GUIWdToggleQuality t in toggleQuality)
		{
			t.Initialize();
		}
	}

	public void OnValueChange()
	{
		// Toggle group 3 holds the quality toggles. If no toggle is active, or the active one is
		// not a GUIWdToggleQuality, nothing changes.
		GUIWdToggleQuality t = UIToggle.GetActiveToggle(3) as GUIWdToggleQuality;


		if(t != null)
		{
			ManagerPlayerSettigns.instance.quality = t.quality;
			QualityManager.instance.ApplyQuality();
			Logger.Log("Calidad: " + t.quality);
			UpdateLabelColor(t.quality);
		}
		
	}

	private void UpdateLabelColor(Quality quality)
	{
		// HIGH and LOW each set a label color state; any other value leaves it unchanged.
		switch (quality)
		{
		case Quality.HIGH:
			guiLabelSelectedColor.UpdateLabelColor(true);
			break;
		case Quality.LOW:
			guiLabelSelectedColor.UpdateLabelColor(false);
			break;
		}
	}
}
