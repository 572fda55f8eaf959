/*
 * Schedules the game's local notifications while the player is away. Start builds ten elements,
 * makes the storage key specific to the app, clears anything already scheduled and loads state.
 * Load lets notificationDAO fill each element, then overwrites the starter-pack and mission flags
 * and reads the player's setting. When the app pauses or this component is disabled, each element
 * is launched and scheduled through NativeToolkit. Resuming clears them all, so they fire only
 * while the game is not in use.
 */
using UnityEngine;
using System;

public class LocalNotificationsManager : Singleton<LocalNotificationsManager> {

	string TAG = "LocalNotificationsManager";
	string playerPrefsKey = "LocalNotificationsManager";

	public LocalNotificationElementOnTime notificacionRoulette;
	public LocalNotificationElementOnTime notificacionGacha;
	public LocalNotificationElementOnTime notificacionTickets;
	public LocalNotificationElementOnTime notificacionCarTruckAvailable;

	public LocalNotificationElementOnTime notificacionCarTruckNotClaimed;

	public LocalNotificationElementExpiredTime notificacionBundlesStarterLeft;
	public LocalNotificationElementOnTime notificacionBundlesNewBundleAvailable;

	public LocalNotificationElementOnTime notificacionNewOfferAvailable;

	public LocalNotificationElementOnTime notificacionMissionNotClaimed;

	public LocalNotificationElementOnTime notificacion5DaysNotPlaying;

	DateTime lastMonday;
	DateTime lastFriday;

	/// <summary>
	/// Mirrors the player's notification setting. It is false until Load or OnChangeNotifications
	/// sets it, and while it is false CreateNotifications only clears.
	/// </summary>
	bool canCreateNotification = false;

	/// <summary>
	/// Read by every element's Launch; when true, each element returns a notification with a short
	/// id-based delay regardless of its flags.
	/// </summary>
	public bool isDebug = false;

	void Start() {
 		notificacionRoulette = new LocalNotificationElementOnTime(DataNotifications.ID_ROULETTE_AVAILABLE);
		notificacionGacha = new LocalNotificationElementOnTime(DataNotifications.ID_GACHA_AVAILABLE);
		notificacionTickets = new LocalNotificationElementOnTime(DataNotifications.ID_TICKETS_REFILLED);
		notificacionCarTruckAvailable = new LocalNotificationElementOnTime(DataNotifications.ID_CARTRUNK_AVAILABLE);

		notificacionCarTruckNotClaimed = new LocalNotificationElementOnTime(DataNotifications.ID_CARTRUNK_READY_TO_CLAIM, 14400);// es decir, a las 4 horas

		notificacionBundlesStarterLeft = new LocalNotificationElementExpiredTime(DataNotifications.ID_STARTER_PACK_EXPIRED, 14400);// es decir, a las 4 horas
		notificacionBundlesNewBundleAvailable = new LocalNotificationElementOnTime(DataNotifications.ID_BUNDLE_AVAILABLE);

		notificacionNewOfferAvailable = new LocalNotificationElementOnTime(DataNotifications.ID_OFFER_AVAILABLE);

		notificacionMissionNotClaimed = new LocalNotificationElementOnTime(DataNotifications.ID_MISSION_READY_TO_CLAIM, 14400);// es decir, a las 4 horas

		notificacion5DaysNotPlaying = new LocalNotificationElementOnTime(DataNotifications.ID_5_DAYS_NOT_PLAYING, 432000);// es decir, a las 5 días

		playerPrefsKey = Application.bundleIdentifier + "_" + playerPrefsKey;

		// Removes notifications scheduled when the game was last paused or closed, so none fire
		// while the game is running.
		ClearNotifications();

		Load();
	}

	/// <summary>
	/// Save and Load follow the auto-save and auto-load signals, so Load can run again later and
	/// overwrite element state.
	/// </summary>
	void OnEnable() {
		ManagerPlayerSettigns.OnChangeNotifications += OnChangeNotifications;
		AutoSave.OnAutosaveSignal += Save;
		AutoLoad.OnAutoLoadSignal += Load;
	}
	
	void OnDisable() {
		ManagerPlayerSettigns.OnChangeNotifications -= OnChangeNotifications;
		AutoSave.OnAutosaveSignal -= Save;
		AutoLoad.OnAutoLoadSignal -= Load;

		// no deberian estar en la escena de juego... por tanto, siempre se cerrará el juego aqui
		CreateNotifications();
	}

	/// <summary>
	/// Pausing schedules everything in case the app is then killed; resuming clears them so none
	/// fire while the player is active.
	/// </summary>
	void OnApplicationPause(bool pauseStatus){
		if(pauseStatus){
			Logger.Log(TAG, "OnApplicationPause generamos notificaciones por posible cierre forzado del juego");
			CreateNotifications();
		} else {
			ClearNotifications();
		}
	}

	/// <summary>
	/// Each Launch returns null when its element should not fire, and Notify ignores nulls. With
	/// the setting off, all scheduled notifications are cleared instead.
	/// </summary>
	void CreateNotifications(){
		Logger.Log(TAG, "CreateNotifications");

		if(!canCreateNotification){
			Logger.Log(TAG, "Usuario con notificaciones deshabilitadas");
			NativeToolkit.ClearAllLocalNotifications();
			return;
		}
		Logger.Log(TAG, "Usuario con notificaciones habilitadas");

		Notify(notificacionRoulette.Launch());
		Notify(notificacionGacha.Launch());
		Notify(notificacionTickets.Launch());
		Notify(notificacionCarTruckAvailable.Launch());
		Notify(notificacionCarTruckNotClaimed.Launch());
		Notify(notificacionBundlesStarterLeft.Launch());
		Notify(notificacionBundlesNewBundleAvailable.Launch());
		Notify(notificacionNewOfferAvailable.Launch());
		Notify(notificacionMissionNotClaimed.Launch());
		Notify(notificacion5DaysNotPlaying.Launch());
    }

	/// <summary>
	/// Turning notifications off clears scheduled ones immediately; turning them on takes effect at
	/// the next CreateNotifications.
	/// </summary>
	void OnChangeNotifications(bool enabled){
		canCreateNotification = enabled;
		if(!enabled){
			NativeToolkit.ClearAllLocalNotifications();
		}
	}
	
	void ClearNotifications(){
		NativeToolkit.ClearAllLocalNotifications();
	}

	void Notify(Notification notification){
		// A zero delay is skipped as well. This covers OnTime elements whose timeLeft is under 60
		// seconds; for example, 59 / 60 truncates to 0.
		if(notification == null || notification.delayInMinutes <= 0){
			return;
		}

		NativeToolkit.ScheduleLocalNotification(notification.title, notification.message, notification.id, notification.delayInMinutes, string.Empty, false, DataNotifications.ICON_NOTIFICATION_SMALL, DataNotifications.ICON_NOTIFICATION_LARGE);

		ReplyNotification(notification.title, notification.message, notification.id, notification.delayInMinutes, notification.daysToReply);
	}

	/// <summary>
	/// Raw-field overload; unlike the other one, it returns early when daysToReply is 0, so it
	/// never schedules a single one-off notification.
	/// </summary>
	void Notify(string title, string message, int id, int delayInMinutes, int daysToReply){
		if(daysToReply == 0){
			return;
		}
		
		NativeToolkit.ScheduleLocalNotification(title, message, id, delayInMinutes, string.Empty, false, DataNotifications.ICON_NOTIFICATION_SMALL, DataNotifications.ICON_NOTIFICATION_LARGE);

		ReplyNotification(title, message, id, delayInMinutes, daysToReply);
	}

	/// <summary>
	/// Schedules daysToReply extra copies, one day (1440 minutes) apart, with ids id+1, id+2 and so
	/// on. For example, id 4, delay 30 and days 2 give id 5 at 1470 minutes and id 6 at 2910
	/// minutes.
	/// </summary>
	void ReplyNotification(string title, string message, int id, int delayInMinutes, int daysToReply){
		int countMinutes = delayInMinutes;

		for (int i = 0; i < daysToReply; i++) {
			countMinutes += 1440;
			NativeToolkit.ScheduleLocalNotification(title, message, (id + (i+1)), countMinutes, string.Empty, false, DataNotifications.ICON_NOTIFICATION_SMALL, DataNotifications.ICON_NOTIFICATION_LARGE);
		}		
	}

	void Save(){

	}

	/// <summary>
	/// Runs from Start and on each auto-load signal. The DAO fills each element first, then the two
	/// ManagerCarInfo calls run, and last the mustShow flags and the setting are taken from current
	/// bundle, mission and player state.
	/// </summary>
	void Load(){		
		Singleton<EconomyManager>.instance.notificationDAO.Initialice(notificacionRoulette);
		Singleton<EconomyManager>.instance.notificationDAO.Initialice(notificacionGacha);
		Singleton<EconomyManager>.instance.notificationDAO.Initialice(notificacionTickets);
		Singleton<EconomyManager>.instance.notificationDAO.Initialice(notificacionCarTruckAvailable);
		Singleton<EconomyManager>.instance.notificationDAO.Initialice(notificacionCarTruckNotClaimed);
		Singleton<EconomyManager>.instance.notificationDAO.Initialice(notificacionBundlesStarterLeft);
		Singleton<EconomyManager>.instance.notificationDAO.Initialice(notificacionBundlesNewBundleAvailable);
		Singleton<EconomyManager>.instance.notificationDAO.Initialice(notificacionNewOfferAvailable);
		Singleton<EconomyManager>.instance.notificationDAO.Initialice(notificacionMissionNotClaimed);
		Singleton<EconomyManager>.instance.notificationDAO.Initialice(notificacion5DaysNotPlaying);

		Singleton<ManagerCarInfo>.instance.AdvertCarTrunkReadyToClaim();
		Singleton<ManagerCarInfo>.instance.AdvertCarTrunkAvailable();

		// Outside debug mode, a false mustShow makes Launch return null, so the element is not
		// scheduled.
		notificacionBundlesStarterLeft.mustShow = Singleton<ManagerBundle>.instance.data.isStarterPack;

		notificacionMissionNotClaimed.mustShow = Singleton<MissionsManager>.instance.MissionReadyToClaim();

		canCreateNotification = Singleton<ManagerPlayerSettigns>.instance.enabledNotifications;
	}
}
