/*
 * Fills ColorInfo entries from the vanity rows.
 */
using UnityEngine;
using System;

[System.Serializable]
public class WorkshopDAO : GenericDAO
{
	[SerializeField]
	private WorkshopBO[] dataBO;

	public WorkshopDAO(EconomyBO economyData) : base(economyData)
	{
		dataBO = economyData.vanity;
	}

	/// <summary>
	/// Copies type, price and type_index from the first row whose id matches. With no match it
	/// writes an empty type, price 0 and type_index -1.
	/// </summary>
	public void Load(ColorInfo colorInfo)
	{
		WorkshopBO dataBo = Array.Find(dataBO, x => x.id == colorInfo.id);
		if (dataBo != null)
		{
			colorInfo.type = dataBo.type;
			colorInfo.price = dataBo.price;
			colorInfo.type_index = dataBo.type_index;
		}
		else
		{
			colorInfo.type = string.Empty;
			colorInfo.price = 0;
			colorInfo.type_index = -1;
		}
	}
}
