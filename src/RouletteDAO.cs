/*
 * Provides the roulette timer from the first ruleta_timer row and builds the prize list from the
 * ruleta rows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class RouletteDAO : GenericDAO
{
	[SerializeField]
	private RouletteBO[] dataBO;

	[SerializeField]
	private RouletteTimerBO[] dataTimerBO;

	public RouletteDAO(EconomyBO economyData) : base(economyData)
	{
		dataBO = economyData.ruleta;
		dataTimerBO = economyData.ruleta_timer;
	}

	public float GetTimeBetweenItems()
	{
		return dataTimerBO[0].timer_hours;
	}

	/// <summary>
	/// Rows with zero or negative weight are skipped. Every prize is hard currency. Its quantity
	/// comes from hardCurrencyDAO, looked up by the row's id, so EconomyManager must already have
	/// built that DAO.
	/// </summary>
	public List<RoulettePrize> GetPrizes()
	{
		List<RoulettePrize> listToReturn = new List<RoulettePrize>();

		for (int i = 0, max = dataBO.Length; i < max; i++)
		{
			RouletteBO roulettes = dataBO[i];
			if (roulettes.weight > 0)
				listToReturn.Add(EconomyUtil.GetSc(Singleton<EconomyManager>.instance.hardCurrencyDAO.GetQuantity(roulettes.id), roulettes.weight, roulettes.id));
		}
		return listToReturn;
	}
}
