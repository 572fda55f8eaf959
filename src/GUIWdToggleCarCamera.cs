/*
 * A toggle bound to one car camera: UpdateGUI turns it on exactly when that camera is the saved
 * setting.
 */
using UnityEngine;


public class GUIWdToggleCarCamera : UIToggle
{
	//-------------------------------------------------------------------------------------------
	public CarCamera carCamera;
	//-------------------------------------------------------------------------------------------
	public void UpdateGUI()
	{
		value = carCamera == ManagerPlayerSettigns.instance.carCamera;
	}
}
