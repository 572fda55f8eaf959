using UnityEngine;

/// <summary>
/// Generic tutorial message window bound to the step that created it.
/// </summary>
public class GUIWdTutorialInfoMessage : MonoBehaviour {

	public TutorialStep step;

	/// <summary>
	/// Complete uses this step, so Init must run before Complete is clicked.
	/// </summary>
	public void Init(TutorialStepInfoMessage step) 
	{
		this.step = step;
	}

	void OnEnable() {
		// Desactivamos el controlador del botón back de Android
		BackButton bb = Singleton<BackButton>.instance;
		bb.enabled = false;
		
		// Reproducimos un sonido GUI
		GUIAudioController.instance.PlayAudioClip(GUIAudioClip.notification);
	}
		
	void OnDisable() {
		// Reactivamos el controlador del botón back de Android
		BackButton bb = Singleton<BackButton>.instance;
		if ( bb != null ) {
			bb.enabled = true;
		}
	}

	public void Close() {
		Destroy(gameObject);
	}

	/// <summary>
	/// Marks the step complete and saves it before the window is destroyed.
	/// </summary>
	public void Complete() {
		step.Complete();
		Close();	
	}
}
