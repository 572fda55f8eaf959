using UnityEngine;

/// <summary>
/// In-game tutorial pop-up that pauses play and blocks the Android back button while it is open.
/// </summary>
public class GUIPnTutoIngame : MonoBehaviour {

	void OnEnable() {
		// Desactivamos el controlador del botón back de Android
		BackButton bb = Singleton<BackButton>.instance;
		bb.enabled = false;

		// Pausamos el juego
		GUIAudioController.instance.PlayAudioClip(GUIAudioClip.notification);
		// Pause happens on enable and EndPause on disable, so destroying the object is what
		// resumes the game.
		Scene2GameLogic.instance.Pause();
	}

	void OnDisable() {
		// Reactivamos el controlador del botón back de Android
		BackButton bb = Singleton<BackButton>.instance;
		if ( bb != null ) {
			bb.enabled = true;
		}
		
		// Reanudamos el juego
		if ( Scene2GameLogic.instance != null ) {
			Scene2GameLogic.instance.EndPause();
		}
	}

	public void Close() {
		Destroy(gameObject);
	}

	public void Complete() {
		Singleton<ManagerTutorial>.instance.info2GameMessage.Complete();
		Close ();
	}

}
