/// <summary>
/// Serializable record holding a single max_tickets integer value.
/// </summary>
[System.Serializable]
public class TicketsMaxBO {
	public int max_tickets;
}
