using UnityEngine;

/// <summary>
/// Counts down to the next free gas station use, capped at MAX_ITEMS_AVAILABLE.
/// </summary>
public class GasStationChronoController : Singleton<GasStationChronoController>, ITimeable {

	// - Guarda la informacion del timer y items disponibles
	public GasStationChronoData data = new GasStationChronoData();
	// - Cuando quieran saber cuando hay un item nuevo
	public delegate void GasStationAvaliableCallBack();
	private GasStationAvaliableCallBack _OnGasStationAvaliable;
	public event GasStationAvaliableCallBack OnGasStationAvaliable {
		add {
			this._OnGasStationAvaliable += value;
		}
		remove {
			this._OnGasStationAvaliable -= value;
		}
	}

	// - Cantidad maxima que se pueden coger DE UNO EN UNO (esto es por si los jugadores cogen las del tiempo offline pero el maximo son las que han visto)
	public int MAX_ITEMS_AVAILABLE = 1;

	private string playerPrefsKey { get { return Application.bundleIdentifier + "_GasStationChronoController"; } }

	/// <summary>
	/// AddTime
	/// </summary>
	/// <param name="timeAmount">Time amount.</param>
	public void AddTime (double timeAmount) {
		// A huge timeAmount, such as offline time, still grants at most one item per call, because
		// the timer resets instead of carrying the overshoot.
		data.timeToNext -= timeAmount;
		if (data.timeToNext <= 0) {
			// Example: timeFuelStation 300, timeToNext 10, AddTime(40) gives timeToNext 300 and
			// one more item.
			data.timeToNext = Singleton<AdsPlayerManager>.instance.timeFuelStation;
			data.gasStationAvailable ++;
			if(data.gasStationAvailable > MAX_ITEMS_AVAILABLE){
				data.gasStationAvailable = MAX_ITEMS_AVAILABLE;
			}
			// Raised on every elapsed period, even when the cap kept the count unchanged.
			if(this._OnGasStationAvaliable != null)
				this._OnGasStationAvaliable();
		}
	}

	/// <summary>
	/// Consumes the station. When timeFuelStation is zero or less it stays usable, with the count
	/// forced back to 1.
	/// </summary>
	public void UseGasStation(bool restartCounter){
		float time = Singleton<AdsPlayerManager>.instance.timeFuelStation;
		// Without restartCounter the running countdown keeps its remaining time.
		if(restartCounter)
			data.timeToNext = Singleton<AdsPlayerManager>.instance.timeFuelStation;
		
		// Mira si el tiempo es 0 para que se pueda usar en vez de cambiar la gasolinera
		if(time <= 0){
			data.gasStationAvailable = 1;
		}else{
			data.gasStationAvailable = 0;
		}
		
		Save();
	}

	// - Start -
	void Start () {
		Load();
	}
	
	// - OnEnable -
	void OnEnable () {
		AutoLoad.OnAutoLoadSignal += Load;
	}
	
	// - OnDisable -
	void OnDisable () {
		AutoLoad.OnAutoLoadSignal -= Load;
	}

	// Guarda la info de la gasolinera
	void Save(){
		// - Guardamos en el PlayerPrefs
		Singleton<ManagerPlayerPrefs>.instance.SetString(playerPrefsKey, JsonUtility.ToJson(this.data));
	}

	//Carga la info de la gasolinera
	void Load(){
		// - Cargamos desde playerPrefs
		string json = Singleton<ManagerPlayerPrefs>.instance.GetString(playerPrefsKey, string.Empty);
		// An empty string means nothing has been saved yet, so defaults apply.
		if(json != string.Empty){
			// - Deseializamos
			GasStationChronoData newData = new GasStationChronoData();
			JsonUtility.FromJsonOverwrite(json, newData);

			data.timeToNext = newData.timeToNext;

			// An expired saved timer counts as one available item, which credits time that ran out
			// while the app was closed.
			if(data.timeToNext <= 0){
				data.gasStationAvailable = 1;
			}else{
				data.gasStationAvailable = newData.gasStationAvailable;
			}
		}else{
			// - No hay info predeterminamos datos
			LoadDefault();
		}
	}

	// Valores por defecto de la info de la gasolinera
	void LoadDefault(){
		// First run starts with a full wait and nothing available.
		data.timeToNext = Singleton<AdsPlayerManager>.instance.timeFuelStation;
		data.gasStationAvailable = 0;
	}
}
