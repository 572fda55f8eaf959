// Shows an item on the HUD's bottom notification channel (GUIWdHUD.LaunchBottomNotification).
public delegate void LaunchBottomNotificationCallBack(GameBottomNotificationItem item);
