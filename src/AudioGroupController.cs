/*
 * Drives one AudioMixer group's volume from a 0–1 slider value, shaping it through volCurve and
 * ManagerAudio before writing the exposed mixer parameter. Init must run first: it chooses the
 * parameter name for audioGroup and loads the saved volume into lastVol.
 */
using UnityEngine;
using UnityEngine.Audio;

public class AudioGroupController : MonoBehaviour
{
	private string exposedValueName;
	private float lastVol;
    public AudioGroup audioGroup;
	public AnimationCurve volCurve;
	[Range(0,1)]
	public float initialVol = 1;
	public bool muted {get; set;}

	public void Init()
	{
		switch(audioGroup)
		{
			case AudioGroup.MASTER:
				exposedValueName = "MasterVol";
				break;
			case AudioGroup.MUSIC:
				exposedValueName = "MusicVol";
				break;
			case AudioGroup.FX:
				exposedValueName = "FxVol";
				break;
			case AudioGroup.CAR_FX:
				exposedValueName = "CarFxVol";
				break;
			case AudioGroup.GAMEPLAY_FX:
				exposedValueName = "GameplayFxVol";
				break;
			case AudioGroup.GUI:
				exposedValueName = "GuiFxVol";
				break;
		}
		lastVol = Singleton<ManagerPlayerSettigns>.instance.GetAudioGroupVol(this);
	}

	/// <summary>
	/// Saves the raw slider value, not the curved one. While muted, the mixer is left untouched.
	/// </summary>
	public void SetVol(float sliderValue, bool saveInPlayerPrefs = true)
	{
        float volume = EvaluateCurve(sliderValue);
		float vol = ManagerAudio.GetVolumeFromSlider(volume);
		if(!muted)
		{
            Singleton<ManagerAudio>.instance.masterMixer.SetFloat(exposedValueName, vol);
		}
		
		if(saveInPlayerPrefs)
		{
			Singleton<ManagerPlayerSettigns>.instance.SetAudioGroupVol(audioGroup, sliderValue);
			lastVol = Singleton<ManagerPlayerSettigns>.instance.GetAudioGroupVol(this);
		}
	}

	public void MuteUnmute()
	{
		if(!muted)
		{
			lastVol = Singleton<ManagerPlayerSettigns>.instance.GetAudioGroupVol(this);
			float volBeforeMute = lastVol;
			// SetVol overwrites lastVol with the saved 0, so the pre-mute level is put back
			// afterwards. muted is set only after this call, so the zero still reaches the mixer.
			SetVol(0,true);
			lastVol = volBeforeMute;
			muted = true;
		}
		else
		{
			muted = false;
			SetVol(lastVol,true);
		}
	}


	public void Mute()
	{
		if(!muted)
		{
			lastVol = Singleton<ManagerPlayerSettigns>.instance.GetAudioGroupVol(this);
			// With saving off, the stored preference keeps the old volume.
			SetVol(0,false);
			muted = true;
		}
	}


	public void UnMute()
	{
		if(muted)
		{
			muted = false;
			SetVol(lastVol,true);
		}		
	}

	private float EvaluateCurve(float value)
	{
		return volCurve.Evaluate(value);
	}
	

}
