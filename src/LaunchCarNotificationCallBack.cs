// Car notification channel of GameNotificationManager (nothing raises it).
public delegate void LaunchCarNotificationCallBack(CarInfo carInfo);
