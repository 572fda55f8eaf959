using UnityEngine;

/// <summary>
/// Needs a trigger collider; fires once on each entry, including re-entries.
/// </summary>
public class GasStationTrigger : MonoBehaviour {
	// - id de la gasoliner que tiene esta trigger
	public string id;
	// - Eventos por si alguien quiere saber que se a llegado a la gasolina
	public static GasTationCollected OnGasStationCollected;
	
	// - Function for when this trigger the collider in the object
	void OnTriggerEnter (Collider other)
	{
		// Listeners run before the repair, and they run for any collider, not only vehicles.
		if(OnGasStationCollected != null)
			OnGasStationCollected(this.id);
		Singleton<ManagerPlayerProgress>.instance.gasStations.GetGasStationInfoById(this.id).Visited();

		Logger.Log("[TO-DO] LLAMAR A VEHICLEDAMAGE PARA ARREGLAR COCHE", Color.red);

		// Searches the parents so colliders on child parts of the car are found.
		VehicleDamage vd = other.gameObject.GetComponentInParent<VehicleDamage>();
		if(vd != null)
			vd.Repair_opt();

	}
}
