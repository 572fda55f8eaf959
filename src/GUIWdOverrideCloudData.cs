/*
 * Confirms a conflict choice. Init picks localized text for keeping cloud or keeping local data.
 * Confirming either overwrites local prefs with the stored data or overwrites the cloud with local
 * data. Declining, by button or back, reopens the conflict panel through ShowConflictData, and
 * both paths destroy the window.
 */
using UnityEngine;

public class GUIWdOverrideCloudData : MonoBehaviour {

	public UILabel lblMessageInfo;
	public UILabel lblButtonInfo;

	private PlayerPrefStore store;

	private bool isCloud;

	void OnEnable(){
		Singleton<BackButton>.instance.AddAction(NotOverrideData);
	}


	void OnDisable(){
		if (Singleton<BackButton>.instance != null){
			Singleton<BackButton>.instance.RemoveAction(NotOverrideData);
		}
	}
	

	public void Init(PlayerPrefStore store, bool isCloud){
		this.store = store;
		this.isCloud = isCloud;
		if (isCloud){
			lblMessageInfo.text = Localization.Get("permission_progress_conflict_keep_cloud_description");
			lblButtonInfo.text = Localization.Get("permission_progress_conflict_keep_cloud_overwrite");
		}else{
			lblMessageInfo.text = Localization.Get("permission_progress_conflict_keep_local_description");
			lblButtonInfo.text = Localization.Get("permission_progress_conflict_keep_local_overwrite");			
		}
	}
	
	/// <summary>
	/// When isCloud is false, this pushes the local copy to the cloud instead of reading from it.
	/// </summary>
	public void OverrideDataFromCloud(){
		if (isCloud){
			Logger.Log("Sobreescribimos ");
			Singleton<ManagerPlayerPrefs>.instance.OverritePlayerPrefs(store);
		}else{
			Logger.Log ("Mantenemos y actualizamos la nube con copia local ");
			Singleton<ManagerPlayerPrefs>.instance.OverriteCloudWithLocal();
		}
		UnityEngine.Object.Destroy(this.gameObject);
	}

	public void NotOverrideData(){
		Logger.Log ("Descartamos posibilidad y volvemos al panel de conflicto");
		Singleton<ManagerPlayerPrefs>.instance.ShowConflictData();
		UnityEngine.Object.Destroy(this.gameObject);
	}
}
