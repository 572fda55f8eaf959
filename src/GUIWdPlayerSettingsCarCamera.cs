/*
 * Settings block for the car camera. On enable, every toggle refreshes itself. When the selection
 * changes, the chosen camera is saved to player settings and the selection label is recoloured; if
 * a real (non-dummy) car is loaded, its camera is switched at once.
 */
using UnityEngine;

public class GUIWdPlayerSettingsCarCamera : MonoBehaviour {
	public GUIWdToggleCarCamera[] 	guiWdToggleElements;
	public GUILabelSelectedColor 	guiLabelSelectedColor;
	
	
	void OnEnable () {
		foreach (GUIWdToggleCarCamera toggle in guiWdToggleElements) {
			toggle.UpdateGUI ();
		}
	}
	
	public void OnValueChange () {
		
		// Reads the active toggle of NGUI group 2. The cast gives null when that toggle is not a
		// GUIWdToggleCarCamera, and then nothing is saved or changed.
		GUIWdToggleCarCamera toggle = UIToggle.GetActiveToggle (2) as GUIWdToggleCarCamera;
		
		if (toggle != null) {
			Singleton<ManagerPlayerSettigns> .instance.carCamera = toggle.carCamera;

			Logger.Log ("Car camera: " + toggle.carCamera);

			UpdateLabelColor (toggle.carCamera);

			// cambiar la cámara, si hay un coche cargado
			if (Singleton<ManagerCarLoader>.instance.selectedCarStatus != null && !Singleton<ManagerCarLoader>.instance.selectedCarStatus.dummy) {
				Singleton<ManagerCarLoader>.instance.selectedCarStatus.SetCameraMode (toggle.carCamera);
			}
		}
	}

	private void UpdateLabelColor (CarCamera camera) {
		// Only BACK_CAMERA and INNER_CAMERA recolour the label; any other value leaves the label
		// as it was.
		switch (camera) {
			case CarCamera.BACK_CAMERA:
				guiLabelSelectedColor.UpdateLabelColor (true);
				break;
			case CarCamera.INNER_CAMERA:
				guiLabelSelectedColor.UpdateLabelColor (false);
				break;
			}
	}
}
