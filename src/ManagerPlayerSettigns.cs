/*
 * Player settings stored through ManagerPlayerPrefs under keys prefixed with the bundle
 * identifier: audio volumes, graphics quality, speed units, car camera, language and
 * notifications, plus a font cycler. Each property reads the stored string on every get, with no
 * cached copy. Enum values are stored by name and parsed back with Enum.Parse. Setting language
 * also updates NGUI's Localization, setting notifications raises OnChangeNotifications, and Start
 * keeps the screen awake and applies the stored language.
 */
using UnityEngine;

public delegate void ChangeNotificationsCallBack (bool activeNotifications);

public class ManagerPlayerSettigns : Singleton<ManagerPlayerSettigns> {

	private string KEY_AUDIO {
		get {
			return Application.bundleIdentifier +"_Audio";
		}
	}

	public void SetAudioGroupVol (AudioGroup audioGroup, float volNormalized) {
		// The AudioGroup name is appended, giving one key per group; GetAudioGroupVol builds the
		// same key from AudioGroupController.audioGroup and falls back to its initialVol.
		Singleton<ManagerPlayerPrefs>.instance.SetFloat(KEY_AUDIO + audioGroup, volNormalized);
	}

	public float GetAudioGroupVol (AudioGroupController audioGroup) {
		float vol = Singleton<ManagerPlayerPrefs>.instance.GetFloat(KEY_AUDIO + audioGroup.audioGroup, audioGroup.initialVol);
		return vol;
	}

	// - Delegate -
	public delegate void ChangeFontCallBack ();
	// - Callback -
	public event ChangeFontCallBack ChangeFontEvent;

	// - Lista con todas las fuentes disponibles en el juego
	public Font[] allFonts;

	// - Fuente seleccionada actualmente
	public Font selectedFont;

	/// <summary>
	/// Index of the next font to select; ChangeFont wraps it back to 0 after the last entry.
	/// </summary>
	int aux = 0;

	// Para cambiar la fuente
	public void ChangeFont(){
		// Example with three fonts: successive calls select index 0, 1, 2, then 0 again.
		selectedFont = allFonts[aux];
		aux ++;

		if(aux >= allFonts.Length){
			aux = 0;
		}

		LaunchChangeFontEvent();
		Resources.UnloadUnusedAssets ();
	}
	
	// - Method for launch ChangeFontEvent -
	void LaunchChangeFontEvent () {
		if (ChangeFontEvent != null) {
			ChangeFontEvent();
		}
	}

	string QUALITY { 
		get {
			return Application.bundleIdentifier +"_Quality"; 
		}
	}
	
	
	// - Calidad de Graficos del juego -
	public Quality quality {
		get {
			string qualityName = Singleton<ManagerPlayerPrefs>.instance.GetString(QUALITY, Quality.HIGH.ToString());
			// Enum.Parse throws if the stored name matches no Quality member; an unset key falls
			// back to HIGH.
			Quality qualityType = (Quality)System.Enum.Parse(typeof(Quality), qualityName);
			return qualityType;
		}
		set {
			Singleton<ManagerPlayerPrefs>.instance.SetString(QUALITY, value.ToString());
		}
	}


	// - Clave con la que accedemos al playerprefs -
	string UNITS { get { return Application.bundleIdentifier + "_Units"; } }

	// - Sistema de medida -
	public Units units {
		get {
			string unitsName = Singleton<ManagerPlayerPrefs>.instance.GetString(UNITS, Units.KMH.ToString());
			Units unitsType = (Units)System.Enum.Parse(typeof(Units), unitsName);
			return unitsType;
		}
		set {
			Singleton<ManagerPlayerPrefs>.instance.SetString(UNITS, value.ToString());
		}
	}

	string KEY_CAR_CAMERA {
		get {
			return Application.bundleIdentifier +"_CAR_CAMERA";
		}
	}
	
	
	// - Tipo de camara del coche -
	public CarCamera carCamera {
		get {
			string cameraName = Singleton<ManagerPlayerPrefs>.instance.GetString(KEY_CAR_CAMERA, CarCamera.BACK_CAMERA.ToString());
			// A stored empty string falls back to BACK_CAMERA instead of reaching Enum.Parse.
			if(cameraName != null && cameraName.Length > 0){
				CarCamera cameraType = (CarCamera)System.Enum.Parse(typeof(CarCamera), cameraName);
				return cameraType;
			}else{
				return CarCamera.BACK_CAMERA;
			}
		}
		set {
			Singleton<ManagerPlayerPrefs>.instance.SetString(KEY_CAR_CAMERA, value.ToString());
		}
	}

	string KEY_LANGUAGE {
		get {
			return Application.bundleIdentifier +"_Language";
		}
	}

	// - Tipo de Idioma del Juego -
	public Languages language {
		get {
			// When nothing is stored, the device language supplies the default code, which must
			// match a Languages member name for the parse to succeed.
			string languageName = Singleton<ManagerPlayerPrefs>.instance.GetString(KEY_LANGUAGE, GetCodeFromSystemLanguage());

			Languages languageType = (Languages)System.Enum.Parse(typeof(Languages), languageName);
			return languageType;
		}
		set {

			Singleton<ManagerPlayerPrefs>.instance.SetString(KEY_LANGUAGE, value.ToString ());
			// UI NGUI
			Localization.language = language.ToString();

		}
	}

	public void NextLanguage(){
		int n = System.Enum.GetValues(typeof(Languages)).Length;
		int actual = (int)language;
		actual ++;
		// Wraps past the last member: with n members, (int)language of n-1 moves to 0, counting on
		// members numbered 0 to n-1.
		language = (Languages)(actual <= n-1 ? actual : 0);
	}

	// - Delegate and Event -
	private static ChangeNotificationsCallBack _OnChangeNotifications;
    public static event ChangeNotificationsCallBack OnChangeNotifications {
		add {
			_OnChangeNotifications += value;
		}
		remove { 
			_OnChangeNotifications -= value;
		}
    }

	string KEY_ENABLED_NOTIFICATIONS {
		get {
			return Application.bundleIdentifier + "_EnabledNotifications";
		}
	}
	public bool enabledNotifications {
		get {
			int checkParse = 0;
			// Stored as the string "0" or "1"; text that does not parse, or any number other than
			// 1, reads as false.
			if (!int.TryParse(Singleton<ManagerPlayerPrefs>.instance.GetString(KEY_ENABLED_NOTIFICATIONS, "0"), out checkParse)) {
				checkParse = 0;
			}
			bool enabled = (checkParse == 1 ? true : false);
			return enabled;
		}
		set {
			int checkParse = (!value ? 0 : 1);
			Singleton<ManagerPlayerPrefs>.instance.SetString(KEY_ENABLED_NOTIFICATIONS, checkParse +string.Empty);
			if (_OnChangeNotifications != null) {
				// Listeners receive the value read back from storage.
				_OnChangeNotifications(enabledNotifications);
			}
		}
	}

	// - Devuelve el string del sistema comparado con nuestros valores del diccionario -
	public string GetCodeFromSystemLanguage () {
		// Only English and Spanish get their own codes; every other system language falls back to
		// "EN".
		SystemLanguage systemLanguage = Application.systemLanguage;
		string stringDevideLanguage = string.Empty;
		switch (systemLanguage) {
		case SystemLanguage.English:
			stringDevideLanguage = "EN";
			break; 
		case SystemLanguage.Spanish:
			stringDevideLanguage = "ES";
			break;
		default:
			stringDevideLanguage = "EN";
			break;
		}
		
		return stringDevideLanguage;
	}

	[Header("Debug - Numero Coches Trafico"),SerializeField] public int numeroCochesTrafico = 6;

	void Start () {
		// Keeps the device screen from dimming while the game runs.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Localization.language = language.ToString();
	}
}
