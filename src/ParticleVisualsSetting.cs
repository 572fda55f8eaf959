using UnityEngine;

// A particle system of an explosion and the tint it is given (a class, so that a tint written through a local copy sticks).
[System.Serializable]
public class ParticleVisualsSetting
{
	public ParticleSystem particleSystem;
	public Color particleColor = Color.white;
}
