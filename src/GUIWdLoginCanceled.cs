/*
 * Offers a social login retry with an empty result callback, or continuing without login; both
 * choices close the window.
 */
using UnityEngine;

public class GUIWdLoginCanceled : MonoBehaviour {

	public void LoginToGoogleServices(){
		Singleton<ManagerSocial>.instance.Login(Action);
		UnityEngine.Object.Destroy(this.gameObject);
	}

	private void Action(bool success){

	}

	public void ContinueAnyway(){
		UnityEngine.Object.Destroy(this.gameObject);
	}
}
