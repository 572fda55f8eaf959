/*
 * Plays two sets of effect audio. The rewind set plays a start clip, moves to a looping clip just
 * before the start clip ends, and can be closed with an end clip or cut off; while it runs, it
 * mutes the music and car effect groups through ManagerAudio. The roulette set plays an array of
 * clips in order on a pool of audio sources, so each clip's fade-out overlaps the next clip's
 * fade-in, and plays the win clip on a separate one-shot source. Fades run as coroutines on
 * unscaled time, so they keep going when the time scale is zero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EffectsAudioController : MonoBehaviour {
    [Header("Audio Source")]
    public AudioSource[] audioSources;
	public AudioSource audioSourceOneShoot;
	AudioSource currentAudioSource;
	AudioSource nextAudioSource;
    /// <summary>
    /// This is the fade length in seconds used by Fade for the roulette clips. The rewind fades
    /// pass their own length to FadeInOutIE instead.
    /// </summary>
    private float fadeTime = 0.9f;

    [Header("Clips de Audio Roulette")]
	public AudioClip[] rouletteClipsIn;
	public AudioClip[] rouletteClipsOut;
	public AudioClip rouletteClipsWin;
	int audioClipIndex;
	AudioClip selectedAudioClip;
	Coroutine musicCoroutine;

    void Start()
    {
	}

    #region Chronos Sound 
    /// <summary>
    /// Inicia los sonidos de retroceso de tiempo
    /// </summary>
    public void PlayStartRewind()
    {
        // Each group is muted only if it is not muted already. Unmute later unmutes both groups
        // with no check.
        if (!Singleton<ManagerAudio>.instance.musicGroup.muted)
        {
            Singleton<ManagerAudio>.instance.musicGroup.Mute();
        }

        if(!Singleton<ManagerAudio>.instance.carFxGroup.muted)
        {
            Singleton<ManagerAudio>.instance.carFxGroup.Mute();
        }
        StartCoroutine(RewindSoundCycle());
    }

    public void Unmute()
    {
        Singleton<ManagerAudio>.instance.musicGroup.UnMute();

        Singleton<ManagerAudio>.instance.carFxGroup.UnMute();

    }
    //muteo los efectos del coche
    public void muteCarEffects()
    {
        Singleton<ManagerAudio>.instance.carFxGroup.Mute();
        Singleton<ManagerAudio>.instance.gameplayFxGroup.Mute();
    }

    public void unMuteCarEffects()
    {
        Singleton<ManagerAudio>.instance.carFxGroup.UnMute();
        Singleton<ManagerAudio>.instance.gameplayFxGroup.UnMute();
    }

    //mute musica 
    public void muteMusic()
    {
        Singleton<ManagerAudio>.instance.musicGroup.Mute();
    }

    public void unmuteMusic()
    {
        Singleton<ManagerAudio>.instance.musicGroup.UnMute();
    }

    [Header("Audio Sources Chronos")]
    public AudioSource startRewindAS;
    public AudioSource loopRewindAS;
    public AudioSource endRewindAS;
    /// <summary>
    /// PlayStartRewind starts this cycle. The loop begins only once the start clip nears its end,
    /// so StopChronosSound or OnlyRewindLoop can cancel the cycle before that point.
    /// </summary>
    IEnumerator RewindSoundCycle()
    {
        startRewindAS.loop = false;
        startRewindAS.Play();
        FadeIn(startRewindAS, 1);
        // This waits frame by frame until the start clip is within one second of its end, so the
        // one-second fade-out below ends about when the clip does. For example, a 4 s clip hands
        // over to the loop at 3 s.
        while( startRewindAS.time < startRewindAS.clip.length-1)
            yield return null;

        FadeOut(startRewindAS, 1);
        loopRewindAS.Stop();
        loopRewindAS.Play();
        FadeIn(loopRewindAS, 1);
        loopRewindAS.loop = true;
    }
    /// <summary>
    /// Inicia los sonidos de cierre del sonido de retroceso de tiempo
    /// </summary>
    public void FinishRewindCycle()
    {
        // Both rewind sources fade out over one second, and each stops when its fade ends. The end
        // clip fades in over the same second.
        FadeOut(startRewindAS, 1);
        FadeOut(loopRewindAS, 1);
        endRewindAS.Play();
        FadeIn(endRewindAS, 1);
    }

    public void OnlyRewindLoop()
    {
        // StopAllCoroutines halts every coroutine on this component. That includes running fades,
        // the rewind cycle and any roulette StartMusic sequence.
        StopAllCoroutines();
        loopRewindAS.Play();
        // The loop restarts and fades out over two seconds, then the fade stops it.
        FadeOut(loopRewindAS, 2);
    }

    /// <summary>
    /// Detiene los sonidos de retroceso de tiempo
    /// </summary>
    public void StopChronosSound()
    {
        StopAllCoroutines();
        
        startRewindAS.Stop();
        loopRewindAS.Stop();
        endRewindAS.Stop();

    }
    #endregion

    #region FADE IN OUT

    void FadeOut(AudioSource audioSource, float fadeTime)
    {
        StartCoroutine(FadeInOutIE(false, audioSource, fadeTime));
    }

    void FadeIn(AudioSource audioSource, float fadeTime)
    {
        StartCoroutine(FadeInOutIE(true, audioSource, fadeTime));
    }

    /// <summary>
    /// Controla el fade in/out de un audioClip
    /// </summary>
    /// <param name="fadeIn">If set to <c>true</c> fade in.</param>
    /// <param name="audioSource"> sorurce on clip gonna be handled</param>
    IEnumerator FadeInOutIE(bool fadeIn, AudioSource audioSource, float fadeTime)
    {
        // t is the elapsed time divided by fadeTime, and Lerp clamps t, so the volume ends exactly
        // at its target. For example, a fadeTime of 1 with 0.4 s elapsed gives a volume of 0.4 on
        // a fade-in.
        float time = 0;
        float t = 0;
        float volFrom = fadeIn ? 0 : 1;
        float volTo = fadeIn ? 1 : 0;

        while (t <= 1f)
        {
            time += Time.unscaledDeltaTime;
            t = time/fadeTime;
            audioSource.volume = Mathf.Lerp(volFrom, volTo, t);
            yield return null;
        }
        // Only a fade-out stops its source. A fade-in leaves the source playing at full volume.
        if (fadeIn == false)
            audioSource.Stop();
    }
    #endregion

    #region INTERFACE SOUNDS - ROULETTE
    public void PlayRouletteIn()
    {
        PlayMusic(rouletteClipsIn, false);
    }

    public void PlayRouletteOut()
    {
        PlayMusic(rouletteClipsOut, false);
    }

    public void PlayRouletteWin()
    {
        // The clip sequence is cancelled first so that it cannot start another clip on a source
        // freed below.
        if (musicCoroutine != null)
            StopCoroutine(musicCoroutine);
        // Each pass stops one playing source and clears its clip, so the loop ends once no pooled
        // source is playing.
        while(IsPlaying())
        {
            AudioSource source = GetPlayingAudioSource();
            source.Stop();
            source.clip = null;
        }
        // The win clip plays on the one-shot source, which is outside the pool that IsPlaying
        // checks.
        audioSourceOneShoot.clip = this.rouletteClipsWin;
        audioSourceOneShoot.Play();
    }
    #endregion

    public void Stop()
    {
        // Only the first playing source in array order is stopped; any others keep playing.
        if(IsPlaying())
        {
            AudioSource source = GetPlayingAudioSource();
            source.Stop();
            source.clip = null;
        }
    }

	#region HELPER

    private AudioSource GetFreeAudioSource()
    {
        AudioSource source = null;
        for (int i = 0; i < audioSources.Length; i++)
        {
            if(audioSources[i].isPlaying == false || audioSources[i].clip == null)
            {
                source = audioSources[i];
                break;
            }
        }
        // This returns null when every source is busy. StartMusic then waits until a source
        // comes free.
        return source;
    }

    private AudioSource GetPlayingAudioSource()
    {
        AudioSource source = null;
        for (int i = 0; i < audioSources.Length; i++)
        {
            if (audioSources[i].isPlaying)
            {
                source = audioSources[i];
                break;
            }
        }
        return source;
    }

    private bool IsPlaying()
    {
		bool playing = false;
        for (int i = 0; i < audioSources.Length; i++)
        {
			playing |= audioSources[i].isPlaying;
        }
        return playing;
    }
    #endregion

	#region MUSIC

	private void PlayMusic(AudioClip[] music, bool FadeOutEnd)
    {
        // Only one clip sequence runs at a time, so a new call cancels the one before it.
        if (musicCoroutine != null)
            StopCoroutine(musicCoroutine);

        // Only the first playing source fades out. It stays busy until the fade ends, so the new
        // sequence's first clip takes another free source or waits.
        if(IsPlaying())
        {
            AudioSource source = GetPlayingAudioSource();
            FadeOut(source);
        }

		musicCoroutine = StartCoroutine(StartMusic(music, FadeOutEnd));

    }

    void FadeIn(AudioSource audioSource)
    {
        if (audioSource)
            StartCoroutine(Fade(true, audioSource));
    }

    void FadeOut(AudioSource audioSource)
    {
        if (audioSource)
            StartCoroutine(Fade(false, audioSource));
    }

	/// <summary>
	/// Controla el fade in/out de un audioClip
	/// </summary>
	/// <param name="fadeIn">If set to <c>true</c> fade in.</param>
	/// <param name="audioSource"> sorurce on clip gonna be handled</param>
	IEnumerator Fade(bool fadeIn, AudioSource audioSource)
    {
        float time = 0;
        float t = 0;
        float volFrom = fadeIn ? 0 : 1;
        float volTo = fadeIn ? 1 : 0;

        while (t <= 1f)
        {
            time += Time.unscaledDeltaTime;
            t = time / fadeTime;
            audioSource.volume = Mathf.Lerp(volFrom, volTo, t);
            yield return null;
        }
        // Unlike FadeInOutIE, a finished fade-out here also clears the clip. GetFreeAudioSource
        // treats a source with no clip as free.
        if (fadeIn == false)
        {
            audioSource.Stop();
            audioSource.clip = null;
        }
    }

    /// <summary>
    /// Inicia la reproducción de música
    /// </summary>
    /// <returns>The music.</returns>
    /// <param name="FadeOutEnd"></param>
    IEnumerator StartMusic(AudioClip[] audioClips, bool FadeOutEnd)
    {
        // SET FREE AUDIO SOURCE 
        AudioSource freeAudioSource = GetFreeAudioSource();
        audioClipIndex = 0;
        while (audioClipIndex < audioClips.Length)
        {
            selectedAudioClip = audioClips[audioClipIndex];
            freeAudioSource = GetFreeAudioSource();
            while (freeAudioSource == null)
            {
                yield return null;
                freeAudioSource = GetFreeAudioSource();
            }
            freeAudioSource.clip = selectedAudioClip;
            freeAudioSource.Play();
            FadeIn(freeAudioSource);
            
            // Each clip hands over 2.5 s before its end. For example, with a 10 s clip and a 0.9 s
            // fade, the fade-out runs from 7.5 s to about 8.4 s while the next clip starts on
            // another free source. With a single pooled source, the next clip waits until this
            // fade-out clears it.
            while (freeAudioSource.time <= selectedAudioClip.length - 2.5f)
            {
                yield return null;
            }
            // The last clip fades out only when FadeOutEnd is true; otherwise it plays to its end.
            if (audioClipIndex < audioClips.Length - 1 || FadeOutEnd)
            {
                FadeOut(freeAudioSource);
            }
            audioClipIndex++;
        }
    }

    #endregion
  
}
