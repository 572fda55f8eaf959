using System;
using UnityEngine;

/// <summary>
/// Each station saves itself under its own key, so ids must be unique and stable across builds.
/// </summary>
[Serializable]
public class GasStationInfo {
	public string id;			// Usado para relacionar con el guardado/cargado en PlayerPrefs
	public bool visited;
	
	// - Clave de la info de la gasolinera en PlayerPrefs
	string playerPrefsKey { get { return Application.bundleIdentifier +"_GasStations_"+ this.id; } }

	// Guarda que se ha visitado
	public void Visited(){
		this.visited = true;
		Save();
	}

	// Guarda la info de la gasolinera
	public void Save(){
		// - Guardamos en el PlayerPrefs
		Singleton<ManagerPlayerPrefs>.instance.SetString(playerPrefsKey, JsonUtility.ToJson(this));
	}

	// Carga la info de la gasolinera
	public void Load(){
		// - Cargamos desde playerPrefs
		string json = Singleton<ManagerPlayerPrefs>.instance.GetString(playerPrefsKey, string.Empty);
		// "{}" is treated like missing data, which keeps the earlier value of fields that are
		// absent from the JSON.
		if(json != string.Empty && json != "{}"){
			// - Deseializamos
			JsonUtility.FromJsonOverwrite(json, this);
			
		}else{
			// - No hay info predeterminamos datos
			this.visited = false;
		}

	}
}
