// Asks GameNotificationManager for the next queued top notification.
public delegate void LaunchNextTopmNotificationCallBack();
