// Gain of the ticket refill: fills the tickets to the cap.
[System.Serializable]
public class BillingGainTicketRefill : BillingGain
{
	public override void Give()
	{
		Singleton<ManagerTickets>.instance.GiveAll();
	}
}
