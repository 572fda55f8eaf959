/*
 * Stores the first skip_timers_with_blueprints row and exposes no accessors for it.
 */
using UnityEngine;


[System.Serializable]
public class TimersDAO : GenericDAO
{
	[SerializeField]
	private SkipTimersBO dataBO;

	public TimersDAO(EconomyBO economyData): base(economyData)
	{
		dataBO = economyData.skip_timers_with_blueprints[0];
	}
}
