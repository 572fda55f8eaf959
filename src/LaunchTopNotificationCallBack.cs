// Shows a text on the HUD's top notification channel (GUIWdHUD.LaunchTopNotiffication).
public delegate void LaunchTopNotificationCallBack(string msg);
