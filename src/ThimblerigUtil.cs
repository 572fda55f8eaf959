using UnityEngine;
using System.Collections.Generic;

public class ThimblerigUtil 
{
	//Obtiene los 3 premios para el ThimblerigRoulette
	public static List<RoulettePrize> GetPrizes (int challengeID, bool isFirstTimeCompleted)
	{
		List<RoulettePrize> prizeList = new List<RoulettePrize> ();
		List<RoulettePrize> prizeListAux = new List<RoulettePrize> ();
        prizeListAux.AddRange (Singleton <EconomyManager>.instance.challengeDAO.GetThimblerigPrizeById (challengeID, isFirstTimeCompleted));

		// Esto no debe ocurrir, si ocurre es que falta el premio en la bbdd de la minievent, pero añadimos premios por defecto
		if (prizeListAux.Count < 3) {
			Logger.LogError ("El challenge con id " + challengeID + "no tiene premios en la tabla rewards");
			prizeListAux.Add (EconomyUtil.GetSc (Singleton <EconomyManager>.instance.hardCurrencyDAO.GetQuantity (10), 100, 1));
			prizeListAux.Add (EconomyUtil.GetSc (Singleton <EconomyManager>.instance.hardCurrencyDAO.GetQuantity (100), 100, 2));
			prizeListAux.Add (EconomyUtil.GetSc (Singleton <EconomyManager>.instance.hardCurrencyDAO.GetQuantity (1000), 100, 3));
		}

		List<float> weight = new List<float> ();
		for (int i = 0, count = prizeListAux.Count; i < count; i++) {
			weight.Add (prizeListAux [i].weight);
		}

		int selectItem = 0;
		// Weights and prizes are removed at the same index so they stay aligned. Fewer than three
		// entries in the table are topped up with the default prizes above.
		for (int i = 0, count = 3; i < count; i++) {
			selectItem = VelriTro.RandomByFrecuency (weight.ToArray ());
			prizeList.Add (prizeListAux [selectItem]);
			weight.RemoveAt (selectItem);
			prizeListAux.RemoveAt (selectItem);
		}
		
		// The random comparer only scrambles the display order; the set of chosen prizes is
		// already fixed.
		prizeList.Sort (
			delegate(RoulettePrize x, RoulettePrize y) {
				return Random.value < 0.5f ? 1 : -1;
			});
		
		return prizeList;
	}
}
