/*
 * A local notification entry whose id chooses its localized title and message, with flags and a
 * remaining time. Each subclass turns this state into a Notification carrying a delay in minutes,
 * or null when nothing should be scheduled. The OnTime variant uses timeLeft directly, while the
 * ExpiredTime variant fires a fixed timeLess seconds earlier. In debug mode both variants ignore
 * flags and times.
 */
using UnityEngine;

[System.Serializable]
public abstract class LocalNotificationElement {

	public bool enable;
	public bool mustShow;
	/// <summary>
	/// Remaining time in seconds; Launch divides it by 60 to get minutes.
	/// </summary>
	public float timeLeft;
	public int priority;

	public int id;
	public string title;
	public string message;

	/// <summary>
	/// Number of extra daily copies scheduled after the first. With the default of 0, only one
	/// notification is scheduled.
	/// </summary>
	public int days;

	public abstract Notification Launch(float timeAcumulate = 0);

	/// <summary>
	/// Loads the text for the id and enables the element; subclass constructors assign their own
	/// fields only after this base constructor has run.
	/// </summary>
	public LocalNotificationElement(int id){
		this.id = id;
		LoadProperties(id);

		mustShow = true;
		enable = true;
	}

	/// <summary>
	/// An unknown id gets fixed placeholder text instead of raising an error.
	/// </summary>
	void LoadProperties(int id){
		switch (id) {
		case DataNotifications.ID_ROULETTE_AVAILABLE:
			title = Localization.Get("local_notifications_free_spin_title");
			message = Localization.Get("local_notifications_free_spin_info");
			break;
		case DataNotifications.ID_GACHA_AVAILABLE:
			title = Localization.Get("local_notification_gacha_title");
			message = Localization.Get("local_notification_gacha_info");
			break;
		case DataNotifications.ID_CARTRUNK_AVAILABLE:
			title = Localization.Get("local_notification_car_trunk_ready_title");
			message = Localization.Get("local_notification_car_trunk_ready_info");
			break;
		case DataNotifications.ID_TICKETS_REFILLED:
			title = Localization.Get("local_notifications_all_tickets_title");
			message = Localization.Get("local_notifications_all_tickets_info");
			break;
		case DataNotifications.ID_STARTER_PACK_EXPIRED:
			title = Localization.Get("local_notification_starter_pack_title");
			message = Localization.Get("local_notification_starter_pack_info");
			break;
		case DataNotifications.ID_BUNDLE_AVAILABLE:
			title = Localization.Get("local_notification_bundle_title");
			message = Localization.Get("local_notification_bundle_info");
			break;
		case DataNotifications.ID_CARTRUNK_READY_TO_CLAIM:
			title = Localization.Get("local_notification_car_trunk_two_hours_title");
			message = Localization.Get("local_notification_car_trunk_two_hours_info");
			break;
		case DataNotifications.ID_OFFER_AVAILABLE:
			title = Localization.Get("local_notification_title");
			message = Localization.Get("local_notification_info");
			break;
		case DataNotifications.ID_MISSION_READY_TO_CLAIM:
			title = Localization.Get("local_notification_mission_claim_title");
			message = Localization.Get("local_notification_mission_claim_info");
			break;
		case DataNotifications.ID_5_DAYS_NOT_PLAYING:
			title = Localization.Get("local_notification_retention_title");
			message = Localization.Get("local_notifications_retention_info");
			break;
		default:
			title = "not found";
			message = "descripcion not found";
			break;
		}		
	}
}

[System.Serializable]
public class LocalNotificationElementExpiredTime : LocalNotificationElement{

	public float timeLess;

	public LocalNotificationElementExpiredTime(int id, float timeLess) : base (id){
		this.timeLess = timeLess;
	}	

	public override Notification Launch(float timeAcumulate = 0) {
		if(Singleton<LocalNotificationsManager>.instance.isDebug){
			// The debug delay is id times 2.2, truncated to an int; for example, id 4 gives 8
			// minutes.
			return new Notification(id, title, message, (int)(id * 2.2), days);
		}

		if(!mustShow || !enable){
			return null;
		}

		// Fires timeLess seconds before timeLeft runs out. For example, timeLeft 18000 and
		// timeLess 14400 give 3600 seconds, which is cast and then divided to 60 minutes. A result
		// of zero or less yields null.
		float timeResult = timeLeft - timeLess;
		if(timeResult > 0){
			return new Notification(id, title, message,(int)timeResult / 60, days);
		}
		return null;
	}
}

[System.Serializable]
public class LocalNotificationElementOnTime : LocalNotificationElement{

	public LocalNotificationElementOnTime(int id):base(id){}

	public LocalNotificationElementOnTime(int id, float timeLeft) : base (id){
		this.timeLeft = timeLeft;
	}

	public override Notification Launch(float timeAcumulate = 0) {
		if(Singleton<LocalNotificationsManager>.instance.isDebug){
			return new Notification(id, title, message, (int)(id * 2.2), days);
		}
		
		// A timeLeft of zero or less means nothing is pending, so no notification is produced.
		if(!mustShow || !enable || timeLeft <= 0){
			return null;
		}
	
		// If timeLeft exceeds timeAcumulate, the delay is timeLeft in minutes; otherwise
		// timeAcumulate is used as it is. For example, timeLeft 600 with the default timeAcumulate
		// of 0 gives 10 minutes.
		return new Notification(id, title, message, timeLeft > timeAcumulate ? (int)(timeLeft / 60) : (int)timeAcumulate, days);
	}
}

/// <summary>
/// Plain data handed to LocalNotificationsManager.Notify; the constructor stores its timeLeft
/// argument as delayInMinutes.
/// </summary>
public class Notification{
	public int id;
	public string title;
	public string message;
	public int delayInMinutes;
	public int daysToReply;

	public Notification(int id, string title, string message, int timeLeft, int daysToReply){
		this.id = id;
		this.title = title;
		this.message = message;
		this.delayInMinutes = timeLeft;
		this.daysToReply = daysToReply;
	}
}
