/*
 * Loading screen that animates a progress bar and waits for two flags. One is set when the main
 * scene has loaded. The other is set by DisableLoadingElements, which Start and the permission
 * events call. Once both hold, first-time players get a play button, and its CloseWindow records
 * that they have played; returning players are closed straight away. A game reset destroys the
 * screen as well.
 */
using UnityEngine;

public class SceneLoadingTutorialController : MonoBehaviour 
{
	public UIWidget 		GUILoadingTutorial;
	public UIWidget 		wdPlayButton;
	public UIWidget 		wdLoading;
	public UIWidget 		wdMsgLoadingContainer;

	public UILabel 			lbLoadPercentage;
	public UISprite 		spFill;
	public UISprite 		spFillShadow;


	bool 					isPermissionInteract, isMainSceneLoaded;
	int 					percentaje, percentajeNew;

	bool mustShowPlayButton { get { return isPermissionInteract && isMainSceneLoaded; } }


	void OnEnable() 
	{
		isPermissionInteract = isMainSceneLoaded = false;
		SceneMainLogic.OnSceneStartLoaded			+= OnMainSceneLoaded;
		ResetScene.OnResetGame 						+= OnResetGame;
		GrantPermission.OnPermissionRequest			+= OnPermissionRequest;
		GrantPermission.OnPermissionCheckGranted	+= OnPermissionCheckGranted;
		GUIGrantPermissionPopUp.OnGrantPermissionDecline += OnGrantPermissionDecline; 
	}

	void OnDisable()
	{
		SceneMainLogic.OnSceneStartLoaded			-= OnMainSceneLoaded;
		ResetScene.OnResetGame 						-= OnResetGame;
		GrantPermission.OnPermissionRequest 		-= OnPermissionRequest;
		GrantPermission.OnPermissionCheckGranted	-= OnPermissionCheckGranted;
		GUIGrantPermissionPopUp.OnGrantPermissionDecline -= OnGrantPermissionDecline; 
	}

	/// <summary>
	/// Tweens the label and both fill sprites from the old to the new percentage, with fills on a
	/// 0–1 scale; for example, 50 to 51 starts at 0.5 with a delta of 0.01.
	/// </summary>
	void UpdateUIPretty() 
	{		
		if ( percentajeNew + 20 > percentaje || percentajeNew > 90 ) {
			GUIUtils.instance.ChangeCurrencyEffect(lbLoadPercentage, percentaje, percentajeNew - percentaje , "%", string.Empty, 0.25f);
			GUIUtils.instance.ChangeFillEffect(spFill, percentaje/100f, percentajeNew/100f - percentaje/100f, 0.3f);
			GUIUtils.instance.ChangeFillEffect(spFillShadow, percentaje/100f, percentajeNew/100f - percentaje/100f, 0.3f);
		}	
	}
	
	void Update() 
	{					
		// Moves a frame-rate based fraction of the remaining gap toward 100. For example, at 60
		// fps starting from 50 the factor is about 0.033, giving 51.6, which is truncated to 51.
		// The value is capped at 98, so the bar never shows full.
		percentajeNew = (int)Mathf.Lerp(percentaje, 100, Time.deltaTime * 2);
		percentajeNew = Mathf.Clamp (percentajeNew, 0, 98);
		UpdateUIPretty();	
		percentaje = percentajeNew;
		
		// This is checked every frame, so the play button stays up until CloseWindow, while
		// returning players close on the first frame where both flags hold.
		if ( mustShowPlayButton ) {
			if ( !ManagerPlayerPrefs.instance.prefsData.isPlayedYet ) {
				NGUITools.SetActive (wdLoading.gameObject, false);
				wdPlayButton.gameObject.SetActive (true);
			} else {
				Close ();
			}
		}
	}
	
	/// <summary>
	/// Both branches call DisableLoadingElements, so the permission flag is already set after
	/// Start; only first-time players also see the tutorial widget. The social login result is
	/// ignored.
	/// </summary>
	void Start() 
	{
		wdPlayButton.gameObject.SetActive (false);
		if(!ManagerPlayerPrefs.instance.prefsData.isPlayedYet) {
			GUILoadingTutorial.gameObject.SetActive (true);
			DisableLoadingElements ();
 		} else {
			DisableLoadingElements ();
		}

		ManagerSocial.instance.Login (OnAuthenticateResult, true);
	}

	void OnAuthenticateResult(bool success) {
	}

	public void CloseWindow() {
		ManagerPlayerPrefs.instance.prefsData.isPlayedYet = true;
		ManagerPlayerPrefs.instance.Save();
		Close();
	}

	void OnMainSceneLoaded() {
		isMainSceneLoaded = true;
	}

	/// <summary>
	/// Switching the game UI root off and on runs its disable and enable handlers again;
	/// DestroyImmediate removes this controller at once.
	/// </summary>
	void Close() 
	{
		NGUITools.SetActive (SceneMainLogic.instance.uiRootGame.gameObject, false);
		NGUITools.SetActive (SceneMainLogic.instance.uiRootGame.gameObject, true);
		DestroyImmediate (this.gameObject); 
	}

	void OnPermissionRequest(ANDROID_PERMISSIONS permission, bool state) {
		DisableLoadingElements ();
	}

	/// <summary>
	/// Only a granted WRITE_EXTERNAL_STORAGE result counts; other permissions or a refusal change
	/// nothing.
	/// </summary>
	void OnPermissionCheckGranted(ANDROID_PERMISSIONS permission, bool state) {
		if (permission == ANDROID_PERMISSIONS.WRITE_EXTERNAL_STORAGE)
			if (state)
				DisableLoadingElements ();
	}

	void OnGrantPermissionDecline() {
		DisableLoadingElements ();
	}

	/// <summary>
	/// Hides the loading message and sets one of the two conditions needed for showing the play
	/// button or closing.
	/// </summary>
	void DisableLoadingElements() {
		NGUITools.SetActive (wdMsgLoadingContainer.gameObject, false);		
		isPermissionInteract = true;
	}

	void OnResetGame() {
		DestroyImmediate (this.gameObject);
	}

}
