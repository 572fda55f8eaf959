/*
 * Holds the three prizes for a challenge. ChallengeInfo serializes it to JSON under the _SLOTS
 * key; Load sets all three in one call, and GetRoulettePrizeList returns them in slot order 1, 2,
 * 3.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class SlotsThimblerigChallenge
{
	[Header("Prizes First Time")]
	public RoulettePrize prize1;
	public RoulettePrize prize2;
	public RoulettePrize prize3;

	public void Load(RoulettePrize prize1, RoulettePrize prize2, RoulettePrize prize3){
		this.prize1 = prize1;
		this.prize2 = prize2;
		this.prize3 = prize3;
	}

	/// <summary>
	/// A new list is built on each call, so callers can change it without altering the slots.
	/// </summary>
	public List<RoulettePrize> GetRoulettePrizeList(){
		List<RoulettePrize> listRoulettePrize = new List<RoulettePrize>();
		listRoulettePrize.Add(prize1);
		listRoulettePrize.Add(prize2);
		listRoulettePrize.Add(prize3);
		return listRoulettePrize;
	}
}
