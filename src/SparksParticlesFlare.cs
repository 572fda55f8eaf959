using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// Shows a flare for a short time when sparks are fired and hides it when the particles stop playing
/// </summary>
public class SparksParticlesFlare : MonoBehaviour 
{
	private ParticleSystem particles;

    [SerializeField]
    private GameObject flare;

    [SerializeField]
    private float timeToDisableFlare = 0.05f;

	/// <summary>
    /// Get Particle system component
    /// Active / desactive flare
	/// </summary>
	private void Start () 
	{
		// The flare starts hidden so it shows only while a spark burst is playing.
		flare.SetActive (false);

		particles = GetComponent<ParticleSystem>();
	}

    /// <summary>
    /// Disable flare when particles are not playing
    /// </summary>
    private void Update ()
    {
		//Disactive flare when particles no playing
        if (!particles.isPlaying)
        {
            flare.SetActive (false);
        }
    }

    /// <summary>
    /// Activate flare
    /// </summary>
    public void ActiveFlare() 
	{
        // Each call starts its own coroutine, so overlapping calls can hide the flare early when
        // an older one finishes.
        StartCoroutine (DisableFlare());
	}

	/// <summary>
	/// Enable flare game object and void disable game object
	/// </summary>
	private IEnumerator DisableFlare()
	{
		if (flare != null) 
		{
			flare.SetActive (true);

			// With the default of 0.05 seconds the flare stays visible for roughly three frames at
			// 60 fps.
			yield return new WaitForSeconds (timeToDisableFlare);

			flare.SetActive (false);
		}
	}
}
