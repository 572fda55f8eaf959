/*
 * Resolves a save that belongs to a different account. Keeping local sets
 * ManagerPlayerPrefs.disableCloudByConflictUser, and choosing cloud passes the stored data to
 * OverriteDifferentsAccounts; either choice destroys the window.
 */
using UnityEngine;

public class GUIWdCloudConflictBetweenUser : MonoBehaviour {

	private PlayerPrefStore store;


	/// <summary>
	/// Disables the back button component while this window is enabled, so only the two choices can
	/// close it.
	/// </summary>
	void OnEnable(){
		if (Singleton<BackButton>.instance != null){
			Singleton<BackButton>.instance.enabled = false;
		}
	}
	
	void OnDisable(){
		if (Singleton<BackButton>.instance != null){
			Singleton<BackButton>.instance.enabled = true;
		}
	}

	public void Init(PlayerPrefStore store){
		this.store = store;
	}

	public void ChooseLocal(){
		Logger.Log("GUIWdCloudConflictBetweenUser", "ChooseLocal ");
		Singleton<ManagerPlayerPrefs>.instance.disableCloudByConflictUser = true;
		UnityEngine.Object.Destroy(this.gameObject);
	}

	public void ChooseCloud(){
		Logger.Log("GUIWdCloudConflictBetweenUser", "ChooseCloud ");
		Singleton<ManagerPlayerPrefs>.instance.OverriteDifferentsAccounts(store);
		UnityEngine.Object.Destroy(this.gameObject);
	}

}
