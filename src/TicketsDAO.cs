/*
 * Reads the first tickets row for the maximum number of tickets held and the timer between free
 * tickets.
 */
using UnityEngine;


[System.Serializable]
public class TicketsDAO : GenericDAO
{
	[SerializeField]
	private TicketsBO dataBO;

	public TicketsDAO(EconomyBO economyData): base(economyData)
	{
		dataBO = economyData.tickets[0];
	}

	public int GetMaxTicketsHold()
	{
		return dataBO.max_tickets;
	}

	public int GetTimeBetweenTickets()
	{
		return dataBO.timer_free;
	}
}
