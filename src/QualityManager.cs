using UnityEngine;

/// <summary>
/// Must be enabled after ManagerPlayerSettigns and ManagerPlayerPrefs exist.
/// </summary>
public class QualityManager : Singleton<QualityManager> 
{

	// - Resolucion inicial del dispositivo -
	public Vector2 deviceResolution { get; protected set; }
	
	void OnEnable () {
		// - Initialize the background texture resolution
		this.deviceResolution = new Vector2(Screen.currentResolution.width, Screen.currentResolution.height);

		QualitySettings.vSyncCount = 0; // This is really needed here, otherwise FPS will be capped to 30!

		// - Si el dispositivo tiene menos de 600 MB de Ram lo forzamos a bajos -
		if(SystemInfo.systemMemorySize < 600){
			Singleton<ManagerPlayerSettigns>.instance.quality = Quality.LOW;
			
			// - Si no lo hemos comprobado nunca lo enviamos a analytics -
			if(!ManagerPlayerPrefs.instance.GetBool("CheckForceLowMode", false)){
				ManagerAnalitycs.instance.ForcedToLow(true);

				if(SystemInfo.systemMemorySize <= 0){
					ManagerAnalitycs.instance.DetectedRam(false);
				}else {
					ManagerAnalitycs.instance.DetectedRam(true);
				}
			}
		}else {
			if(!ManagerPlayerPrefs.instance.GetBool("CheckForceLowMode", false)){
				ManagerAnalitycs.instance.ForcedToLow(false);
			}
		}

		// Set after the check so a later launch never reports again.
		ManagerPlayerPrefs.instance.SetBool("CheckForceLowMode", true);

		ApplyQuality();

	}

	// - Aplicar los cambios en la calidad del juego cuando se carguen encasitas de cambiar -
	public void ApplyQuality () {
		GraphicsModeChanger.ChangeTireMarks(Singleton<ManagerPlayerSettigns>.instance.quality);
	}

}
