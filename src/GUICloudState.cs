/*
 * Shows or hides two cloud indicators in response to CloudManager's static events: the cloud
 * widget while a save is in progress and the sprite when a save is pending. Both start hidden each
 * time the component is enabled.
 */
using UnityEngine;

public class GUICloudState : MonoBehaviour{
	public UIWidget wdCloud;
	public UISprite spMustSave;

	private void OnEnable(){
		CloudManager.OnGameCloudSaved 	   += OnGameCloudSaved;
		CloudManager.OnGameCloudMustSaved  += OnGameCloudMustSaved;

		NGUITools.SetActive(wdCloud.gameObject,false);
		NGUITools.SetActive(spMustSave.gameObject,false);
	}

	private void OnDisable(){
		CloudManager.OnGameCloudSaved     -= OnGameCloudSaved;
		CloudManager.OnGameCloudMustSaved -= OnGameCloudMustSaved;
	}

	private void OnGameCloudSaved(bool isSaving){
		NGUITools.SetActive(wdCloud.gameObject,isSaving);
	}

	private void OnGameCloudMustSaved(bool mustSave){
		NGUITools.SetActive(spMustSave.gameObject,mustSave);
	}
}
