using UnityEngine;

/// <summary>
/// Plays its GUI clip when the button on the same GameObject is clicked.
/// </summary>
public class GUIAudioButton : MonoBehaviour {
	public GUIAudioClip guiAudioClip = GUIAudioClip.neutralClic;

	void OnClick()
	{
		Singleton<GUIAudioController>.instance.PlayAudioClip(guiAudioClip);
	}
}
