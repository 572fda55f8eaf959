/*
 * Shared constants for notifications: icon resource names passed to native scheduling, sound and
 * vibration switches, ids for each notification, and default hour, minute and limit values used
 * elsewhere.
 */
using UnityEngine;

public class DataNotifications : MonoBehaviour {
	
	//Iconos e imagenes a usar.
	public const string ICON_NOTIFICATION_SMALL = "ic_notification";
	public const string ICON_NOTIFICATION_LARGE = "ic_notification_large";
	
	//Reprducir otro sonido de notificacion
	public const string SOUND_NOTIFICATION = "";
	// Activar la vibracion
	public const bool VIBRATE = false;
	
	//Id de control por cada notificación
	public const int ID_REMEMBER_PLAY_SUNDAY = 100;
	public const int ID_REMEMBER_PLAY_SATURDAY = 200;
	
	public const int ID_FREE_ROULETTE = 300;
	
	public const int ID_TICKETS = 400;
	
	/// <summary>
	/// These ids choose the localized title and message in LocalNotificationElement.LoadProperties;
	/// any id missing from that switch falls back to fixed placeholder text.
	/// </summary>
	public const int ID_ROULETTE_AVAILABLE = 1;
	public const int ID_GACHA_AVAILABLE = 2;	
	public const int ID_CARTRUNK_AVAILABLE = 3;
	public const int ID_TICKETS_REFILLED = 4;
	public const int ID_STARTER_PACK_EXPIRED = 5;
	public const int ID_BUNDLE_AVAILABLE = 6;
	public const int ID_CARTRUNK_READY_TO_CLAIM = 8;
	public const int ID_OFFER_AVAILABLE = 9;
	public const int ID_MISSION_READY_TO_CLAIM = 11;
	public const int ID_5_DAYS_NOT_PLAYING = 12;
	
	//Constants de control por dia
	public const int HOUR_DEFAULT_REMEMBER = 18;
	public const int HOUR_DEFAULT_FIRST = 9;
	public const int MINUTE_DEFAULT = 0;
	public const int SECONDS_DEFAULT = 0;
	
	public const int TIME_TO_RELOAD_TICKET = 3;
	public const int LIMIT_DOWN = 8;
	public const int LIMIT_UP = 22;
}
