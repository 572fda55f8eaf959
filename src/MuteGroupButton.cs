/*
 * Mutes one mixer group, chosen by enum value, and shows the sprite that matches the group's muted
 * flag. The group controller is looked up once in Awake from ManagerAudio.
 */
using UnityEngine;

public class MuteGroupButton : MonoBehaviour
{
    public AudioGroup audioGroup;
    AudioGroupController audioGroupController;

    public UISprite mutedSprite;
    public UISprite unmutedSprite;

    private void Awake()
    {
        audioGroupController = Singleton<ManagerAudio>.instance.GetAudioGroupController(this.audioGroup);
    }

    public void SetMute()
    {
        audioGroupController.Mute();
        // The sprites refresh only when both are assigned, because RefreshSprites uses both of
        // them.
        if (mutedSprite != null && unmutedSprite != null)
        {
            RefreshSprites();
        }
    }

    public void RefreshSprites()
    {
        mutedSprite.gameObject.SetActive(audioGroupController.muted);
        unmutedSprite.gameObject.SetActive(!audioGroupController.muted);
    }
}
