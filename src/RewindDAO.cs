/*
 * Reads the first rebobinado row and exposes time_rewind_minutes as a float.
 */
using System;
using UnityEngine;

[Serializable]
public class RewindDAO : GenericDAO
{
	[SerializeField]
	private RewindBO dataBO;

	public RewindDAO(EconomyBO economyData) : base(economyData)
	{
		dataBO = economyData.rebobinado[0];
	}

	public float GetTimeBetweentItems()
	{
		return dataBO.time_rewind_minutes;
	}
}
