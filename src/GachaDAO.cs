/*
 * Produces gacha prize lists from three tables. Parameters row 0 gives the price and free timer,
 * rolls row 0 gives how many draws each tier gets, and the tier rows map an item id to one value
 * per tier. Item ids equal to ticket, ticketRefill and ticketInfinite become the matching ticket
 * prizes; any other id becomes a blueprint prize, with the id cast to CurrencyType. Both prize
 * collections are built on first use and cached in fields.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class GachaDAO : GenericDAO {

	/// <summary>
	/// These ids are compared against GachaTiersBO.item_id in both switch statements.
	/// </summary>
	private const int ticket = 1000;
	private const int ticketRefill = 1001;
	private const int ticketInfinite = 1002;
	private const int blueprint1 = 1;
	private const int blueprint2 = 2;
	private const int blueprint3 = 3;
	private const int blueprint4 = 4;
	private const int blueprint5 = 5;
	private const int blueprint6 = 6;
	private const int blueprint7 = 7;
	private const int blueprint8 = 8;
	private const int blueprint9 = 9;
	private const int blueprint10 = 10;
	private const int blueprint11 = 11;
	private const int blueprint12 = 12;

	[SerializeField]
	private GachaParametersBO[] gachaParametersBO;
	[SerializeField]
	private GachaRollsBO[] gachaRollsBO;
	[SerializeField]
	private GachaTiersBO[] gachaTiersBO;

	/// <summary>
	/// Both caches are filled lazily. An empty result is rebuilt on the next call, because the
	/// checks require Count &gt; 0.
	/// </summary>
	private Dictionary<int, List<RoulettePrize>> gachaPosiblePrize;
	private List<RoulettePrize> prizesPosibles;

	public GachaDAO (EconomyBO economyData) : base (economyData) {
		gachaParametersBO 			= economyData.gacha_parameters;
		gachaRollsBO 				= economyData.gacha_rolls;
		gachaTiersBO 				= economyData.gacha_tiers;
	}

	public Price GetPrice(){
		return new Price(gachaParametersBO[0].gacha_price, CurrencyType.HARD_CURRENCY);
	}

	public float GetTimeBetweenItems() {
		return (float)gachaParametersBO[0].gacha_free_timer;
	}

	/// <summary>
	/// Gives one prize per tier row, in table order, each built with the fixed value 100 regardless
	/// of that row's tier values.
	/// </summary>
	public List<RoulettePrize> GetGachaPosiblePrizes(){
		if(prizesPosibles != null && prizesPosibles.Count > 0) {
			return prizesPosibles;
		} else {
			prizesPosibles = new List<RoulettePrize>();
			for (int i = 0, l = gachaTiersBO.Length; i < l; i++) {
				switch (gachaTiersBO[i].item_id) {
				case ticket:
					prizesPosibles.Add(EconomyUtil.GetTicket(1, 100, 1));
					break;
				case ticketRefill:
					prizesPosibles.Add(EconomyUtil.GetTicketRefill(100, 1));
					break;
				case ticketInfinite:
					prizesPosibles.Add(EconomyUtil.GetTicketIlimited(100, 1));
					break;
				default:
					prizesPosibles.Add(EconomyUtil.GetBluePrint((CurrencyType)gachaTiersBO[i].item_id, 100, gachaTiersBO[i].item_id));
					break;
				}
			}
			return prizesPosibles;
		}
	}

	/// <summary>
	/// For each tier index i, draws tier[i] prizes from that tier's list, so rolls tier=[3,1]
	/// yields three draws from tier 0 and then one from tier 1. Draws are independent and can
	/// repeat a prize. The rolls row must not have more entries than the tier rows, or ddc[i] has
	/// no key.
	/// </summary>
	public List<RoulettePrize> GetGachaPrizes() {
		Dictionary<int, List<RoulettePrize>> ddc = GetGachaDictionary();
		List<RoulettePrize> prizesList = new List<RoulettePrize>();
		GachaRollsBO rollsBO = gachaRollsBO [0];
		int max = rollsBO.tier.Length;
		for (int i = 0; i < max; i++) {
			List<RoulettePrize> prizesInTier = ddc[i];
			int numPrizesPerTier = rollsBO.tier[i];
			for (int k = 0; k < numPrizesPerTier; k++) {
				prizesList.Add(ChoosePrize(prizesInTier));
			}
		}
		return prizesList;
	}

	/// <summary>
	/// Passes each prize's weight, in list order, to VelriTro.RandomByFrecuency and returns the
	/// prize at the index it gives back.
	/// </summary>
	private RoulettePrize ChoosePrize(List<RoulettePrize> prizes) {
		List<float> frecuency = new List<float>();
		for(int i = 0, l = prizes.Count; i < l; i++){
			frecuency.Add(prizes[i].weight);
		}
		int chosenIndex = VelriTro.RandomByFrecuency(frecuency.ToArray());
		return prizes[chosenIndex];
	}

	/// <summary>
	/// The tier count comes from the first tier row's array. For each tier index, the list holds
	/// every item whose value at that index is above zero, and that value goes into the prize
	/// factory call. An item with 0 at an index is left out of that tier.
	/// </summary>
	private Dictionary<int, List<RoulettePrize>> GetGachaDictionary() {
		if(gachaPosiblePrize != null && gachaPosiblePrize.Count > 0) {
			return gachaPosiblePrize;
		} else {
			gachaPosiblePrize = new Dictionary<int, List<RoulettePrize>>();
			int max = gachaTiersBO[0].tier.Length;
			for (int i = 0; i < max; i++) {
				List<RoulettePrize> prizesInList = new List<RoulettePrize> ();
				for (int k = 0, l = gachaTiersBO.Length; k < l; k++) {
					switch(gachaTiersBO[k].item_id){
					case ticket:
						if(gachaTiersBO[k].tier[i] > 0)
							prizesInList.Add (EconomyUtil.GetTicket(1, gachaTiersBO[k].tier[i], 1));
						break;
					case ticketRefill:
						if(gachaTiersBO[k].tier[i] > 0)
							prizesInList.Add (EconomyUtil.GetTicketRefill(gachaTiersBO[k].tier[i], 1));
						break;
					case ticketInfinite:
						if(gachaTiersBO[k].tier[i] > 0)
							prizesInList.Add (EconomyUtil.GetTicketIlimited(gachaTiersBO[k].tier[i], 1));
						break;
					default:
						if(gachaTiersBO[k].tier[i] > 0)
							prizesInList.Add (EconomyUtil.GetBluePrint((CurrencyType)gachaTiersBO[k].item_id, gachaTiersBO[k].tier[i], gachaTiersBO[k].item_id));
						break;
					}
				}
				gachaPosiblePrize.Add (i, prizesInList);
			}
			return gachaPosiblePrize;
		}
	}

}
