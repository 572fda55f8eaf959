using UnityEngine;

/// <summary>
/// Entry point to the progress components, which must sit on the same GameObject.
/// </summary>
public class ManagerPlayerProgress : Singleton<ManagerPlayerProgress> {

	[HideInInspector]
	// - Fix para restar la recompensa del reto
	public bool ReduceRewardForChallenge = false;
	
	[Header("Reward Photo")]
	public PhotoReward reward;
	
	// - Playerprogress Managers -
	public Photos photos { get; set; }
	public GasStations gasStations { get; set; }
	
	// - OnEnable -
	void OnEnable () {
		// Resolved in OnEnable, so these are null until this component has been enabled.
		this.photos = GetComponent<Photos>();
		this.gasStations = GetComponent<GasStations>();
	}
}
