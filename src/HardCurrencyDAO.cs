/*
 * Maps sc_item ids to quantities: GetQuantity returns the quantity of the first row with that id,
 * or 0 when none matches. ChallengeDAO uses it to build currency prizes.
 */
using UnityEngine;
using System;

[System.Serializable]
public class HardCurrencyDAO : GenericDAO {

	[SerializeField]
	private HardCurrencyBO[] dataBO;

	public HardCurrencyDAO (EconomyBO economyData) : base (economyData) {
		dataBO = economyData.sc_item;
	}

	public int GetQuantity (int id) {
		HardCurrencyBO result = Array.Find (dataBO, x => x.id == id);

		if (result != null)
			return result.quantity;
		else
			return 0;
	}
}
