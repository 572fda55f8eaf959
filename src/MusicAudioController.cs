using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Three music layers, one per scene type, each faded toward its target every frame by
/// UpdateAudiosCoroutine.
/// </summary>
public class MusicAudioController : MonoBehaviour {
    [Header("Clips de Audio")]
    // main menu
    public AudioClip[] mainMenuClips;
    public AudioSource mainMenuSource;

    // free roam
    public AudioClip[] freeRoamClips;
    public AudioSource freeRoamSource;

    // interior (car store, etc)
    public AudioClip[] interiorClips;
    public AudioSource interiorSource;

    int audioClipIndex;
    AudioClip selectedAudioClip;
    Coroutine musicCoroutine;

    public float fadeTime = 0.9f;
    float fadeStep;

    // free roam
    bool playFreeRoam = false;

    float currentFreeRoamClipDuration = 0;
	int freeRoamIndex = 0;
    float timeCounter = 0;

    bool stoped = false;


    // main menu
    bool playMainMenu = false; // single clip, no need for list.
    float currentMainMenuClipDuration = 0;

    // interior
    bool playInterior = false; // single clip, no need for list.
    float currentInteriorClipDuration = 0;


    void Start() {
        StartCoroutine(UpdateAudiosCoroutine());
    }

    void OnEnable() {
        Singleton<ManagerScenes>.instance.SubscribeToOnMainSceneLoaded(OnMainSceneLoaded);
    }

    void OnDisable() {
        if (Singleton<ManagerScenes>.instance != null)
            Singleton<ManagerScenes>.instance.UnsubscribeToOnMainSceneLoaded(OnMainSceneLoaded);
    }   

    /// <summary>
    /// Call this method to activate/deactivate motorcycle free roam audio
    /// </summary>
    /// <param name="active"></param>
	public void PlayFreeRoam(bool active) {
        this.playFreeRoam = active;
        // The first clip is picked at random, and after that the clips play in order from that
        // index. An empty freeRoamClips array makes this throw.
        freeRoamIndex = UnityEngine.Random.Range(0, freeRoamClips.Length);
        freeRoamSource.clip = freeRoamClips[freeRoamIndex];
        currentFreeRoamClipDuration = freeRoamSource.clip.length;
        freeRoamSource.volume = 0;
        timeCounter = 0;
        freeRoamSource.Play();


    }
    /// <summary>
    /// Checks if freeroam current clip has finished to play next one 
    /// 
    /// </summary>
	public void CheckFreeRoamClipTimeLeft() {
        // Playback time is tracked by hand with unscaled time, not read from the source, so a
        // paused source still moves on to the next clip when the counter runs out.
        timeCounter += Time.unscaledDeltaTime;
        if(timeCounter >= currentFreeRoamClipDuration)
        {
            freeRoamIndex++;
            if(freeRoamIndex >= freeRoamClips.Length)
            {
                freeRoamIndex = 0;
            }
            freeRoamSource.clip = freeRoamClips[freeRoamIndex];
            freeRoamSource.Play();
            currentFreeRoamClipDuration = freeRoamSource.clip.length;
            timeCounter = 0;
        }
    }

    /// <summary>
    /// Updates the free roam audio based on the current state of the audio source.
    /// </summary>
    void UpdateFreeRoamAudio() {
        if (this.playFreeRoam) {
            if (freeRoamSource.volume < 1f) {
                // The ramp speed is fadeStep per second of scaled time. With fadeTime 0.9,
                // fadeStep is 0.1, so a full fade takes about 10 seconds.
                freeRoamSource.volume += Time.deltaTime * fadeStep;
            } else {
                // Free roam music never loops; CheckFreeRoamClipTimeLeft moves to the next clip
                // instead.
                freeRoamSource.loop = false;
            }
			CheckFreeRoamClipTimeLeft();
        } else {
            if (freeRoamSource.volume > 0f) {
                freeRoamSource.volume -= Time.deltaTime * fadeStep;
            } else {
                freeRoamSource.loop = false;
                freeRoamSource.volume = 0f;
            }
        }
    }

    /// <summary>
    /// Call this method to activate/deactivate main menu audio.
    /// </summary>
    /// <param name="active"></param>
    public void PlayMainMenu(bool active) {
        this.playMainMenu = active;
        // Only the first menu clip is ever used.
        mainMenuSource.clip = mainMenuClips[0];
        mainMenuSource.volume = 0;
        mainMenuSource.Play();
    }

    /// <summary>
    /// Updates the main menu audio based on the current state of the audio source.
    /// </summary>
    void UpdateMainMenuAudio() {
        if (this.playMainMenu) {
            if (mainMenuSource.volume < 1f) {
                mainMenuSource.volume += Time.deltaTime * fadeStep;
            } else {
                // Loop is switched on only once the volume has reached full, after the fade-in.
                mainMenuSource.loop = true;
            }
        } else {
            if (mainMenuSource.volume > 0f) {
                mainMenuSource.volume -= Time.deltaTime * fadeStep;
            } else {
                // A faded-out source is not stopped, only silenced and left to play to its end
                // without looping.
                mainMenuSource.loop = false;
                mainMenuSource.volume = 0f;
            }
        }
    }

    /// <summary>
    /// Call this method to activate/deactivate audio for interior scenes such as the car store.
    /// </summary>
    public void PlayInterior(bool active) {
        this.playInterior = active;
        interiorSource.clip = interiorClips[0];
        interiorSource.volume = 0f;
        interiorSource.Play();
    }

    /// <summary>
    /// Updates the interior audio based on the current state of the audio source.
    /// </summary>
    void UpdateInteriorAudio() {
        if (this.playInterior) {
            if (interiorSource.volume < 1f) {
                interiorSource.volume += Time.deltaTime * fadeStep;
            } else {
                interiorSource.loop = true;
            }
        } else {
            if (interiorSource.volume > 0f) {
                interiorSource.volume -= Time.deltaTime * fadeStep;
            } else {
                interiorSource.loop = false;
                interiorSource.volume = 0f;
            }
        }
    }

    /// <summary>
    /// Updates every audio source once per frame
    /// </summary>
    /// <returns></returns>
    IEnumerator UpdateAudiosCoroutine() {
        while (true) {
            yield return null;
            // This is recalculated every frame so that edits to fadeTime in the inspector take
            // effect. A fadeTime of 1 or more gives a fadeStep of zero or less, which stalls every
            // fade.
            fadeStep = 1 - fadeTime;
            UpdateFreeRoamAudio();
            UpdateMainMenuAudio();
            UpdateInteriorAudio();
        }
    }

    void OnMainSceneLoaded(MainScene mainScene)
    {
        // Every scene change starts all three sources playing again from volume 0. The inactive
        // ones then fade toward silence.
        switch (mainScene)
        {
            case MainScene.GAME:
                PlayFreeRoam(true);
                PlayMainMenu(false);
                PlayInterior(false);
                break;
            case MainScene.MAIN_MENU:
                PlayFreeRoam(false);
                PlayMainMenu(true);
                PlayInterior(false);
                break;
            case MainScene.CAR_STORE:
            case MainScene.WORKSHOP:
                PlayFreeRoam(false);
                PlayMainMenu(false);
                PlayInterior(true);
                break;
        }
    }
}
