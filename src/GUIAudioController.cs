using UnityEngine;

// Plays interface sounds on the ManagerAudio object; also hands out the EffectsAudioController beside it.
public class GUIAudioController : Singleton<GUIAudioController>
{
	public AudioSource audioSource;
	// One clip per GUIAudioClip value, in the enum's order.
	public AudioClip[] clips;

	public EffectsAudioController effectsAudioController
	{
		get { return GetComponent<EffectsAudioController>(); }
	}

	public void PlayAudioClip(GUIAudioClip clip)
	{
		int i = (int)clip;
		if (clip != GUIAudioClip.None && audioSource != null && i < clips.Length && clips[i] != null)
			audioSource.PlayOneShot(clips[i]);
	}
}
