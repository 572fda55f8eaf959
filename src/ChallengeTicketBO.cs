/// <summary>
/// Serializable row of tickets_por_prueba, holding the ticket cost.
/// </summary>
[System.Serializable]
public class ChallengeTicketBO {
	public int tickets;
}
