// Stand-in for the OneSignal push SDK (1.x API): keeps and prints what is initialised, subscribed and tagged.
using System.Collections.Generic;
using UnityEngine;

public static class OneSignal
{
    public delegate void NotificationReceived(string message, Dictionary<string, object> additionalData, bool isActive);

    public static string AppId;
    public static NotificationReceived Handler;
    public static bool Subscribed;
    public static readonly Dictionary<string, string> Tags = new Dictionary<string, string>();

    /// <summary>
    /// googleProjectNumber is ignored and nothing registers with a server. Handler is stored but
    /// never called by this stub.
    /// </summary>
    public static void Init(string appId, string googleProjectNumber, NotificationReceived inNotificationDelegate, bool autoRegister)
    {
        AppId = appId; Handler = inNotificationDelegate; Subscribed = autoRegister;
        Debug.Log("OneSignal: Init " + appId + " subscribed=" + autoRegister);
    }

    public static void SendTag(string tagName, string tagValue) { Tags[tagName] = tagValue; Debug.Log("OneSignal: SendTag " + tagName + "=" + tagValue); }
    public static void SetSubscription(bool enable) { Subscribed = enable; Debug.Log("OneSignal: SetSubscription " + enable); }
}
