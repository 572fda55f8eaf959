// Raised by InternetTimeUtility with the time an NTP server answered.
public delegate void InternetTimeIsReady(System.DateTime time);
