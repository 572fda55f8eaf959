/*
 * Tints the particle effect by setting the start colour of new particles and the _ColorTint of the
 * renderer's material; Awake must have run first.
 */
using UnityEngine;

public class RubbishParticles : MonoBehaviour 
{
	ParticleSystem particles;
	ParticleSystemRenderer particlesRender;
	Color particleColor;

	void Awake() {
		particles = GetComponent<ParticleSystem>();
		particlesRender = GetComponent<ParticleSystemRenderer>();
	}

	public void ChangeColor(Color color) {
		particleColor = color;
		particles.startColor = particleColor;
		particlesRender.material.SetColor("_ColorTint", color);
	}
}
