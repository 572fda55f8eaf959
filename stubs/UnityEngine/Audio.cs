// Stand-in for UnityEngine's audio (AudioSource, AudioClip, UnityEngine.Audio.AudioMixer): they hold values and play nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object { public float length; }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float pitch = 1f, time;
        [SerializeField] float m_Volume = 1f;
        bool m_Playing;
        public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp01(value); }
        public bool isPlaying => m_Playing;
        public void Play() { m_Playing = true; time = 0f; }
        /// <summary>
        /// Starts at once; the delay is ignored, unlike Unity.
        /// </summary>
        public void PlayDelayed(float delay) => Play();
        /// <summary>
        /// Plays nothing and changes no state here.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { }
        public void Stop() { m_Playing = false; time = 0f; }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();
        public bool SetFloat(string name, float value) { if (name == null) return false; values[name] = value; return true; }
        public bool GetFloat(string name, out float value) { value = 0f; return name != null && values.TryGetValue(name, out value); }
    }
}
