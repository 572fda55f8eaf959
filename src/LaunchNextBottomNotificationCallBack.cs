// Asks GameNotificationManager for the next queued bottom notification.
public delegate void LaunchNextBottomNotificationCallBack();
