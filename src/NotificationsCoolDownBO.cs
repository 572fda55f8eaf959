/// <summary>
/// Serializable record holding a single cooldown_hours float value.
/// </summary>
[System.Serializable]
public class NotificationsCoolDownBO {
	public float cooldown_hours;
}
