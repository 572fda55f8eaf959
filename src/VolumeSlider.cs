/*
 * Binds a UISlider to one mixer group. On each enable, the slider shows the group's volume from
 * ManagerPlayerSettigns. Each value change is written to the group and refreshes the linked mute
 * button's sprites.
 */
using UnityEngine;

public class VolumeSlider : MonoBehaviour
{
    public AudioGroup audioGroup;
    AudioGroupController audioGroupController;
    UISlider slider;
    public MuteGroupButton muteGroupButton;
    private void OnEnable()
    {
        InitializeSlider();
    }

    /// <summary>
    /// Unity runs Awake before the first OnEnable, so the slider has been found before
    /// InitializeSlider writes to it.
    /// </summary>
    private void Awake()
    {
        audioGroupController = Singleton<ManagerAudio>.instance.GetAudioGroupController(this.audioGroup);
        slider = GetComponent<UISlider>();
    }

    public void OnValueChange(float value)
    {
        audioGroupController.SetVol(value, true);
        if (muteGroupButton != null)
            muteGroupButton.RefreshSprites();
    }

    void InitializeSlider()
    {
        this.slider.value = Singleton<ManagerPlayerSettigns>.instance.GetAudioGroupVol(Singleton<ManagerAudio>.instance.GetAudioGroupController(audioGroup));
    }
}
