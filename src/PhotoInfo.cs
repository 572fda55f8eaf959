using UnityEngine;

/// <summary>
/// Photo mission state, persisted per id as JSON.
/// </summary>
public delegate void PhotoCompletedCallBack (PhotoInfo photo);
[System.Serializable]
public class PhotoInfo {
	public string id;
	public bool completed;
	public bool visitToday;
	public string scenePhotoTrial;
	const string KEY_PHOTO = "KEY_PHOTO_";

	private static PhotoCompletedCallBack _OnPhotoCompleted;
	public static event PhotoCompletedCallBack OnPhotoCompleted {
		add {
			_OnPhotoCompleted += value;
		}
		remove {
			_OnPhotoCompleted -= value;
		}
	}
	
	private static PhotoCompletedCallBack _OnPhotoTaken;
	public static event PhotoCompletedCallBack OnPhotoTaken {
		add {
			_OnPhotoTaken += value;
		}
		remove {
			_OnPhotoTaken -= value;
		}
	}

	/// <summary>
	/// True only with internet access, while this photo is today's pick and has not been visited
	/// today. The id check excludes an unset daily photo.
	/// </summary>
	public bool isDailyMission{
		get{
			return  
				!visitToday && 
				Singleton<ManagerTime>.instance.isInternetAvailable &&
				Singleton<ManagerPlayerProgress>.instance.photos.dailyPhoto != null && 
				Singleton<ManagerPlayerProgress>.instance.photos.dailyPhoto.id.Length > 0 && 
				Singleton<ManagerPlayerProgress>.instance.photos.dailyPhoto.Equals(this); 
		}
	}
	
	// - Clave con la que accedemos al playerprefs -
	string _KEY_PHOTO { get { return Application.bundleIdentifier + KEY_PHOTO + id; } }
	
	// - Guarda la informacion del Controlador en el PlayerPrefs -
	public void Save () {
		Singleton<ManagerPlayerPrefs>.instance.SetString(_KEY_PHOTO, JsonUtility.ToJson(this));
	}
	
	// - Cargar la informacion desde el PlayerPrefs -
	public void Load () {
		string json = Singleton<ManagerPlayerPrefs>.instance.GetString(_KEY_PHOTO, string.Empty);
		if (json != string.Empty && json != "{}") { JsonUtility.FromJsonOverwrite(json, this); } else { LoadDefaultData(); }
	}

	// - Valores por defecto si no hay nada guardado en el PlayerPrefs - 
	void LoadDefaultData () {
		this.completed = false;
	}

	/// <summary>
	/// Listeners run after the completed flag is set and saved, and before visitToday is set.
	/// </summary>
	public void Visited () { 
		this.completed = true;
		Save();
		if(_OnPhotoCompleted != null){
			_OnPhotoCompleted(this);
		}
		this.visitToday = true;
		Save(); 
	}

	public void PhotoTaken(){
		if(_OnPhotoTaken != null){
			_OnPhotoTaken(this);
		}
	}

	public void CleanVisitToday () {
		this.visitToday = false;
	}

	/// <summary>
	/// Compares by id only; throws if other is null.
	/// </summary>
	public bool Equals(PhotoInfo other) {
		return this.id == other.id;
	}
}
