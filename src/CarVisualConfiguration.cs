/*
 * Forwards a car's visual load, save and color selection to its color configuration. Load must run
 * before the setters, because they write into the loaded colorInfo; changes stay in memory until
 * Save.
 */
using UnityEngine;

public class CarVisualConfiguration : MonoBehaviour {

	public CarColorConfiguration colorConfiguration;

	[Header("References to Car Components")]
	CarInfo carInfo;
	
	public void Load(CarInfo carInfo)
	{
		this.carInfo = carInfo;

		Load();
	}

	public void Save()
	{
		colorConfiguration.SaveColors();
	}

    void Load()
    {
		colorConfiguration.LoadColors(carInfo);
    }
	
	public void SetBodyColor(ColorInfo colorInfo)
	{
		colorConfiguration.colorInfo.bodyColor = colorInfo;
	}

	public void SetRimsColor(ColorInfo colorInfo)
	{
		colorConfiguration.colorInfo.rimColor = colorInfo;
	}

	public void SetWindowColor(ColorInfo colorInfo)
	{
		colorConfiguration.colorInfo.windowColor = colorInfo;
	}

}
