using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the inspector list of stations and reloads it when AutoLoad signals, such as after a cloud
/// restore.
/// </summary>
public class GasStations : MonoBehaviour {
	
	// - Lista con la informacion de todas las gasolineras del juego
	public List<GasStationInfo> gasStationInfos;
	// - Precio a pagar para viajar
	public Price amountToTravel;

	// - OnEnable -
	void OnEnable () {
		AutoLoad.OnAutoLoadSignal += Load;
	}
	
	// - OnDisable -
	void OnDisable () {
		AutoLoad.OnAutoLoadSignal -= Load;
	}
	
	// - Start -
	void Start () {
		Load();
	}

	// Devuelve la GasStationInfo asociada a ese id, null si no la encuentra
	public GasStationInfo GetGasStationInfoById (string gasStationId) {
		// Returns the first match for duplicate ids, and null for an unknown id.
		GasStationInfo gs = System.Array.Find(gasStationInfos.ToArray(), x => x.id == gasStationId);
		return gs;
	}

	// Guarda
	void Save(){
		foreach (GasStationInfo gs in gasStationInfos) {
			gs.Save();
		}
	}
	// Carga
	void Load(){
		foreach (GasStationInfo gs in gasStationInfos) {
			gs.Load();
		}
	}
}
