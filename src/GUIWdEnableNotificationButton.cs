/*
 * Drives the notifications on/off toggle stored on ManagerPlayerSettigns. Turning notifications on
 * happens at once. Turning them off only opens the pnDisableNotifications panel, and the setting
 * goes off only when DisableNotifications runs. After each change, RefreshGUINotificationsToggle
 * mirrors the setting.
 */
using UnityEngine;

public class GUIWdEnableNotificationButton : MonoBehaviour {

	// widget off
	public UIWidget wdToogleOff;

	// widget on
	public UIWidget wdToggleOn;

	public UIPanel pnDisableNotifications;

	void OnEnable () {
		RefreshGUINotificationsToggle (Singleton<ManagerPlayerSettigns> .instance.enabledNotifications);
	}

	public void NotificationClick() {
		if (Singleton<ManagerPlayerSettigns> .instance.enabledNotifications) {
			NGUITools.SetActive (pnDisableNotifications.gameObject, true);
		} else {
			Singleton<ManagerPlayerSettigns> .instance.enabledNotifications = true;
			RefreshGUINotificationsToggle (Singleton<ManagerPlayerSettigns> .instance.enabledNotifications);
		}

	}

	public void DisableNotifications() {
		Singleton<ManagerPlayerSettigns> .instance.enabledNotifications = false;
		RefreshGUINotificationsToggle (Singleton<ManagerPlayerSettigns> .instance.enabledNotifications);
	}

	/// <summary>
	/// Shows one widget and hides the other, so exactly one of on and off is visible after every
	/// refresh.
	/// </summary>
	private void RefreshGUINotificationsToggle(bool enabled) {
		NGUITools.SetActive (wdToggleOn.gameObject, enabled);
		NGUITools.SetActive (wdToogleOff.gameObject, !enabled);
	}
}
