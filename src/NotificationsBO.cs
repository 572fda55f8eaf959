/// <summary>
/// Serializable notification row pairing an id with an active flag.
/// </summary>
[System.Serializable]
public class NotificationsBO {
	public int id;
	public int active;
}
