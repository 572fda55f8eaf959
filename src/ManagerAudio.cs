/*
 * Holds six mixer group controllers, one for each AudioGroup value. At Start it initializes each
 * group and then applies the volume read from ManagerPlayerSettigns. Other components get a group
 * by its enum value through GetAudioGroupController. They can also mute or unmute all six groups
 * together and convert a 0 to 1 slider value into decibels.
 */
using UnityEngine;
using UnityEngine.Audio;

public enum AudioGroup
{
    MASTER,
    MUSIC,
    FX,
    CAR_FX,
    GAMEPLAY_FX,
    GUI
}

public class ManagerAudio : Singleton<ManagerAudio>
{
    /// <summary>
    /// This is found on the same GameObject at Start. It is null before Start runs, or when that
    /// component is missing.
    /// </summary>
    public EffectsAudioController effectsAudioController { get; set; }
    
    public const string MASTER_VOLUME                   = "MasterVol";
    public const string MUSIC_VOLUME                    = "MusicVol";
    public const string FX_VOLUME                       = "FxVol";
    public const string CAR_FX_VOLUME                   = "CarFxVol";
    public const string GAMEPLAY_FX_VOLUME              = "GameplayFxVol";
    public const string GUI_VOLUME                      = "GuiFxVol";


    /// <summary>
    /// GetVolumeFromSlider maps slider values onto the range from MINIMUN_VOL up to 0 dB.
    /// </summary>
    public const float MINIMUN_VOL                      = -80f;
    public const float MAX_VOL                          = 0f;

    public AudioGroupController masterGroup;
    public AudioGroupController musicGroup;
    public AudioGroupController fxGroup;
    public AudioGroupController carFxGroup;
    public AudioGroupController gameplayFxGroup;
    public AudioGroupController guiGroup;

    public AudioMixer masterMixer;

    void Start()
    {
        // Every group runs Init before any volume is applied to it.
        masterGroup.Init();
        musicGroup.Init();
        fxGroup.Init();
        carFxGroup.Init();
        gameplayFxGroup.Init();
        guiGroup.Init();

        effectsAudioController = GetComponent<EffectsAudioController>();

        masterGroup.SetVol(Singleton<ManagerPlayerSettigns>.instance.GetAudioGroupVol(masterGroup), true);
        musicGroup.SetVol(Singleton<ManagerPlayerSettigns>.instance.GetAudioGroupVol(musicGroup), true);
        fxGroup.SetVol(Singleton<ManagerPlayerSettigns>.instance.GetAudioGroupVol(fxGroup), true);
        carFxGroup.SetVol(Singleton<ManagerPlayerSettigns>.instance.GetAudioGroupVol(carFxGroup), true);
        gameplayFxGroup.SetVol(Singleton<ManagerPlayerSettigns>.instance.GetAudioGroupVol(gameplayFxGroup), true);
        guiGroup.SetVol(Singleton<ManagerPlayerSettigns>.instance.GetAudioGroupVol(guiGroup), true);
    }

    public AudioGroupController GetAudioGroupController(AudioGroup audioGroup)
    {
        // This stays null only for a value outside the six enum members, since each defined member
        // has a case.
        AudioGroupController audioGroupController = null;
        switch (audioGroup)
        {
            case AudioGroup.MASTER:
                audioGroupController = masterGroup;
                break;
            case AudioGroup.MUSIC:
                audioGroupController=musicGroup;
                break;
            case AudioGroup.FX:
                audioGroupController = fxGroup;
                break;
            case AudioGroup.CAR_FX:
                audioGroupController = carFxGroup;
                break;
            case AudioGroup.GAMEPLAY_FX:
                audioGroupController = gameplayFxGroup;
                break;
            case AudioGroup.GUI:
                audioGroupController = guiGroup;
                break;
        }

        return audioGroupController;
    }

    public static float GetVolumeFromSlider(float vol)
    {
        // Lerp clamps vol to the range 0 to 1. So 0 gives -80 dB, 0.5 gives -40 dB, and 1 or more
        // gives 0 dB.
        var decibel = Mathf.Lerp(MINIMUN_VOL, 0f, vol);
            return decibel;
    }

    /// <summary>
    /// All six groups are muted, master included, and Unmute reverses all six.
    /// </summary>
    public void Mute()
    {
        masterGroup.Mute();
        musicGroup.Mute();
        fxGroup.Mute();
        carFxGroup.Mute();
        gameplayFxGroup.Mute();
        guiGroup.Mute();
    }

    public void Unmute()
    {
        masterGroup.UnMute();
        musicGroup.UnMute();
        fxGroup.UnMute();
        carFxGroup.UnMute();
        gameplayFxGroup.UnMute();
        guiGroup.UnMute();
    }
}
