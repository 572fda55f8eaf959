/*
 * Serves challenge data from the economy tables: clusters, per-type challenge counts, car weights,
 * ticket cost, timers and prize lists for a challenge. The constructor builds the first-time prize
 * list for every row of the first-time rewards table and caches it by challenge id. Second-time
 * lists are rebuilt on each request instead. Prize building asks the EconomyManager singleton's
 * hardCurrencyDAO for quantities, so that DAO must already exist before a ChallengeDAO is
 * constructed from data with nonzero currency rewards.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class ChallengeDAO : GenericDAO {

	[SerializeField]
	private ChallengeBO[] data1TimeBO;
	[SerializeField]
	private ChallengeBO[] data2TimeBO;
	[SerializeField]
	private ChallengeClusterBO[] dataClusterBO;
	[SerializeField]
	private ChallengeCarRequirementBO[] dataCarRequirementBO;
	[SerializeField]
	private ChallengeTimerBO dataTimersBO;
	[SerializeField]
	private ChallengeCarWeightBO[] dataCarWeightsBO;
	[SerializeField]
	private ChallengeTicketBO ticketsBO;

	/// <summary>
	/// Holds only challenge ids found in pruebas_rewards_1_time, so second-time prizes can be
	/// fetched only for those ids.
	/// </summary>
	[SerializeField]
	private Dictionary<int, ChallengeDAOPrizes> thimblerigPrizes;

	public ChallengeDAO (EconomyBO economyData) : base (economyData) {

		data1TimeBO 				= economyData.pruebas_rewards_1_time;
		data2TimeBO 				= economyData.pruebas_rewards_2_time;
		dataClusterBO 				= economyData.pruebas_clusters;
		dataCarRequirementBO 		= economyData.prueba_car_requirement;
		dataTimersBO 				= economyData.pruebas_timer[0];
		dataCarWeightsBO 			= economyData.pruebas_car_requirement;
		ticketsBO 					= economyData.tickets_por_prueba[0];

		thimblerigPrizes = new Dictionary<int, ChallengeDAOPrizes>();

		// A challenge_id repeated in the first-time table would make Dictionary.Add throw during
		// construction.
		for (int i = 0, l = data1TimeBO.Length; i < l; i++) {
			ChallengeDAOPrizes challengePrize = new ChallengeDAOPrizes();
			challengePrize.firsTime = BuildThimblerigPrizeById (data1TimeBO[i].challenge_id, true);
			thimblerigPrizes.Add(data1TimeBO[i].challenge_id,challengePrize);
		}
	}

	/// <summary>
	/// Returns -1 and logs an error when the challenge has no cluster row.
	/// </summary>
	public int GetClusterByChallenge (int id) {

		ChallengeClusterBO cluster = Array.Find (dataClusterBO, x => x.challenge_id == id);

		if(cluster != null)
			return Array.Find (dataClusterBO, x => x.challenge_id == id).cluster;
		else {
			Logger.LogError("ChallengeDAO","No existe cluster para el challenginfo: "+id+" en tabla 'pruebas_clusters'");
			return -1;
		}
	}

	/// <summary>
	/// Counts distinct cluster values, so clusters 1, 1, 2 and 3 give 3.
	/// </summary>
	public int GetClustersLength () {
		List<int> clusters = new List<int> ();
		for (int i = 0, l = dataClusterBO.Length; i < l; i++) {
			if(!clusters.Contains(dataClusterBO[i].cluster))
				clusters.Add(dataClusterBO[i].cluster);
		}
		return clusters.Count;
	}

	public float GetTimeBetweenChargeChallenges() {
		
		return dataTimersBO.timer_hours;
	
	}

	/// <summary>
	/// type is used as a row index. Any type at or past the table length returns 1.
	/// </summary>
	public int GetNumberOfChallengesByType(int type) {

		if(dataCarRequirementBO.Length <= type) {

			return 1;
		}

		return dataCarRequirementBO[type].pruebas;
	}

	/// <summary>
	/// Each car must have a weight row, because the found row is read without a null check.
	/// </summary>
	public float[] GetCarWeight(CarInfo[] cars) {
		float[] postWeight = new float[cars.Length];

		ChallengeCarWeightBO postWeightBo;
		for (int i = 0; i < cars.Length; i++) {
			postWeightBo = Array.Find(dataCarWeightsBO, x => x.car_id == cars[i].ID );
			postWeight [i] = postWeightBo.weight;
		}

		return postWeight;
	}

	public int GetTicketsSpendByChallenge() {
		
		return ticketsBO.tickets;
	
	}

	/// <summary>
	/// First-time requests return the cached list itself, so changes a caller makes to it persist
	/// for later calls. Unknown ids log an error and return an empty list.
	/// </summary>
	public List<RoulettePrize> GetThimblerigPrizeById(int id, bool isFirstTimeCompleted) {

		List<RoulettePrize> challengePrizes = new List<RoulettePrize> ();

		if(!thimblerigPrizes.ContainsKey(id)) {
			Logger.LogError("ChallengeDAO","No existe rewards del trilero para la prueba: "+id+"");
			return challengePrizes;
		}

		ChallengeDAOPrizes challengePrize = thimblerigPrizes [id];

		if(isFirstTimeCompleted)
			challengePrizes = challengePrize.firsTime;
		else
			challengePrizes = BuildThimblerigPrizeById(id, false);

		return challengePrizes;
	}

	/// <summary>
	/// Even indices of rewards are blueprint amounts for ids 1, 2, 3 and on, and odd indices are
	/// currency amounts for ids 101, 102 and on. Both counters advance even when an amount is 0,
	/// which keeps positions aligned. For example, rewards [5,0,0,20] gives blueprint 1 with 5 and
	/// currency 102 with 20. A matching row must exist in the chosen table.
	/// </summary>
	private List<RoulettePrize> BuildThimblerigPrizeById(int id, bool isFirstTimeCompleted) {
		ChallengeBO challengeBO = null;

		if(isFirstTimeCompleted) {
			challengeBO = Array.Find (data1TimeBO, x => x.challenge_id == id);
		} else {
			challengeBO = Array.Find (data2TimeBO, x => x.challenge_id == id);
		}

		List<RoulettePrize> prizes 			= new List<RoulettePrize> ();
		int idBlueprint 					= 1;
		int idSC 							= 101;

		for (int i = 0, l = challengeBO.rewards.Length; i < l; i++) {

			if(i % 2 == 0) {
				if(challengeBO.rewards[i] > 0)
					prizes.Add(EconomyUtil.GetBluePrint((CurrencyType)idBlueprint, challengeBO.rewards[i], idBlueprint));
				idBlueprint++;
			}
			else {
				if(challengeBO.rewards[i] > 0)
					prizes.Add(EconomyUtil.GetSc(Singleton<EconomyManager>.instance.hardCurrencyDAO.GetQuantity(idSC), challengeBO.rewards[i], idSC));
				idSC++;
			}
		}

		// Ticket prizes come after all rewards-array prizes, and only when their amounts are above
		// zero.
		if(challengeBO.ticket_1 > 0) {
			prizes.Add(EconomyUtil.GetTicket(1, challengeBO.ticket_1, 1));
		}
		if(challengeBO.ticket_full > 0) {
			prizes.Add(EconomyUtil.GetTicketRefill(challengeBO.ticket_full, 1));
		}
		return prizes;
	}

	/// <summary>
	/// Returns a fixed value that is not read from the economy data.
	/// </summary>
	public float GetTimeBetweenChargeReRoll() {

		return 300f;

	}

	/// <summary>
	/// Wrapper for the cached first-time prize list of one challenge.
	/// </summary>
	private class ChallengeDAOPrizes {
		public List<RoulettePrize> firsTime;
	}

}
