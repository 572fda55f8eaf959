using UnityEngine;

/// <summary>
/// This script takes control when a child particle system stops to play
/// and takes the gameObject parent of this particle sstem and stores in root transform. Otherwise in the opposite case subsists
/// as child of object parent and then child system in prefab takes the parent position away
/// </summary>
public class UnparentWhenParticleDie : MonoBehaviour 
{
	/// <summary>
	/// The particle system must be on this same game object, because Start reads it from here.
	/// </summary>
	private ParticleSystem particles;
	
	/// <summary>
	/// Get particle system component.
	/// </summary>
	void Start () 
	{
		particles = GetComponent<ParticleSystem>();
	}
	
	/// <summary>
	/// Stores the gameObject parent of this particle sstem and stores in root transform when stop to play particle system. 
	/// Otherwise in the opposite case subsists
	/// as child of object parent and then child system in prefab takes the parent position away
	/// </summary>
	void Update ()
	{      
		// After the particles stop, the object detaches to the scene root, so it no longer follows
		// the parent's later movement.
		if (!particles.isPlaying) 
		{
			transform.parent = null;
		}
	}
}
