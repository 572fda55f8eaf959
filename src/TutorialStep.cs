/*
 * Base for one-time tutorial steps. Subclasses decide what launching a step does, while this class
 * keeps a completion flag and stores it as JSON in player prefs. The key is the bundle identifier,
 * then "TutorialStep_", then the id, with no separator.
 */
using System;
using UnityEngine;

[Serializable]
public class TutorialStepData {
	
	public bool 	isComplete; 
	
}

public abstract class TutorialStep : MonoBehaviour
{
	public string id;

	[SerializeField]
	private TutorialStepData data = new TutorialStepData ();

	[Header ("Paneles a instanciar")]
	public GameObject pnInfoMessage;

	private string KEY_PLAYER_PREFS { get { return Application.bundleIdentifier + "TutorialStep_" + id; } }

	/// <summary>
	/// When tutorial mode is off, every step reports complete regardless of its saved flag.
	/// </summary>
	public bool isComplete { get { return !ManagerTutorial.instance.isTutorial || (ManagerTutorial.instance.isTutorial && data.isComplete); } }

	public abstract void LaunchStep ();

	/// <summary>
	/// The flag is set before OnComplete runs and is then saved, so the completion survives a
	/// reload.
	/// </summary>
	public virtual void Complete ()
	{
		data.isComplete = true;
		OnComplete ();
		Save ();
	}

	public abstract void OnComplete ();

	public void Save ()
	{
		ManagerPlayerPrefs.instance.SetString (KEY_PLAYER_PREFS, JsonUtility.ToJson(data));
	}

	public void Load ()
	{
		string dataStr = ManagerPlayerPrefs.instance.GetString (KEY_PLAYER_PREFS, string.Empty);
		// When nothing is stored, or an empty JSON object is stored, the step falls back to not
		// complete.
		if (dataStr != string.Empty && dataStr != "{ }") {
			try
			{			
				TutorialStepData dataLoaded = new TutorialStepData();

				// Parsing into a fresh object and copying only isComplete keeps the other fields
				// of data untouched.
				JsonUtility.FromJsonOverwrite(dataStr, dataLoaded);
				
				data.isComplete      = dataLoaded.isComplete;
				
			} catch(InvalidCastException e) {
				Logger.LogWarning("TutorialStep", "Elemento mal parseado en Load: " + e.Message);
				LoadDefault();
			}						
		} else {
			LoadDefault();
		}
	}

	void LoadDefault() {		
		
		data.isComplete = false;
	}

}
