/// <summary>
/// Serializable tickets row with a maximum count and a free timer.
/// </summary>
[System.Serializable]
public class TicketsBO {
	public int max_tickets;
	public int timer_free;
}
