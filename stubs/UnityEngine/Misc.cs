// Stand-in for UnityEngine's ParticleSystem and ParticleSystemRenderer: they hold values and draw nothing.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;
        public float startSpeed = 5f;
        public bool loop = true;
        float m_End = Time.time + 5f; // plays on awake; a non-looping system plays for 5 s, Unity's default duration
        public bool isPlaying => loop || Time.time < m_End;
        public void Play() => m_End = Time.time + 5f;
    }

    public class ParticleSystemRenderer : Renderer { }
}
