/*
 * Starts OneSignal push notifications, logs each received message and its "Key1" extra data, and
 * passes the player's notification setting on to the OneSignal subscription.
 */
using UnityEngine;
using System.Collections.Generic;

public class PushNotificationsManager : MonoBehaviour {
	
	string googleProjectNumber = "YOUR_GOOGLE_PROJECT_NUMBER";

	// Use this for initialization
	void Start () {
		Logger.Log("Inicializando One Signal!!");
		OneSignal.Init("YOUR_ONESIGNAL_APP_ID", googleProjectNumber, HandleNotification, true);
	}

	void OnEnable() {
		ManagerPlayerSettigns.OnChangeNotifications += OnChangeNotifications;
	}
	
	void OnDisable() {
		ManagerPlayerSettigns.OnChangeNotifications -= OnChangeNotifications;
	}


	private static void HandleNotification(string message, Dictionary<string, object> additionalData, bool isActive){
		Logger.Log ("Mensaje: " + message);
		// When additionalData is null or has no "Key1" entry, data stays null and only "Data: " is
		// logged.
		object data = null;
		if(additionalData != null){
			additionalData.TryGetValue("Key1", out data);
		}
		Logger.Log ("Data: " + (string)data);
	}

	public void TagUsuarioMolon(){
		OneSignal.SendTag ("UsuariosMolones", "1");
	}

	/// <summary>
	/// The same settings event that LocalNotificationsManager handles also turns the push
	/// subscription on or off.
	/// </summary>
	void OnChangeNotifications(bool enabled){
		OneSignal.SetSubscription (enabled);
	}
}
