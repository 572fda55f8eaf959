/*
 * Serializable snapshot of saved player data: save time, play time, currencies, account and device
 * identifiers, and name-value entries.
 */
using System;

[Serializable]
public class PlayerPrefStore
{
    public long lastTimeSaved;
    public float playerGlobalPlayTime;
    public int softCurrency;
    public int hardCurrency;
    public string id = string.Empty;
    public string idGooglePlay = string.Empty;
    public string deviceName = string.Empty;
    public PlayerPrefStoreItem[] objects;
}
