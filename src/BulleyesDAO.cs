/*
 * Serves the bulleyes tables: badge tier rows, a timer, rewards, and two lookups built in the
 * constructor. The constructor creates the chances and itemsByZone dictionaries before LoadChance
 * and LoadVisibles fill them. That order matters, since both loaders write into those fields.
 * After construction the public getters only read the dictionaries.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class BulleyesDAO : GenericDAO {

	[SerializeField]
	private BulleyesBO[] bulleyesBO;
	[SerializeField]
	private BulleyesEntrypointsChancesBO[] bulleyesEntrypointsChancesBO;
	[SerializeField]
	private BulleyesRewardBO[] bulleyesRewardBO;
	[SerializeField]
	private BulleyesClusterBO[] bulleyesClusterBO;
	[SerializeField]
	private BulleyesTimersBO bulleyesTimersBO;

	private Dictionary<int,int[]> chances;
	private Dictionary<int,int[]> itemsByZone;

	public BulleyesDAO (EconomyBO economyData) : base (economyData) {
		bulleyesBO 						= economyData.badges_tiers;
		bulleyesEntrypointsChancesBO 	= economyData.dianas_entrypoints_chances;
		bulleyesRewardBO 				= economyData.dianas_sc_reward;
		bulleyesClusterBO 				= economyData.diana_clusters;
		bulleyesTimersBO 				= economyData.diana_timers[0];

		chances						= new Dictionary<int, int[]>();
		itemsByZone					= new Dictionary<int, int[]> ();
		LoadChance();
		LoadVisibles();
	}

	public float GetTimeBetweentItems() {
		return (float)bulleyesTimersBO.timer_hours;
	}

	/// <summary>
	/// The enum value is shifted down by one, so a type with value 1 reads row 0. The reward rows
	/// must therefore follow the enum order.
	/// </summary>
	public int GetRewardByType(BulleyesRewardType type){
		return bulleyesRewardBO[(int)type - 1].reward;
	}

	/// <summary>
	/// Keys in chances start at 0, so tier 1 reads key 0. A tier with no entry yields {0,0,0}
	/// instead of throwing.
	/// </summary>
	public int[] GetPercentageByTier(int tier) {
		if(!chances.ContainsKey(tier-1)) {
			return new int[3] {0,0,0};
		}
		return chances[tier-1];
	}

	/// <summary>
	/// A zone with no entry yields an empty array instead of throwing.
	/// </summary>
	public int[] GetNumberOfItemAvailableByCluster(int zone) {
		
		if(!itemsByZone.ContainsKey(zone)) {
			return new int[0];
		}
		return itemsByZone[zone];

	}

	public BulleyeInfo[] GetBullEyes() {
		BulleyeInfo[] result = new BulleyeInfo[bulleyesBO.Length];

		for (int i = 0, l = bulleyesBO.Length; i < l; i++) {
			BulleyesBO bullEye = bulleyesBO [i];
			result [i] = new BulleyeInfo (bullEye.badge_id, bullEye.tier, bullEye.cluster);
		}

		return result;
	}

	/// <summary>
	/// Reads the first three entrypoint rows and stores, for each tier index, their values in
	/// reverse row order. For example, row0=[10,20], row1=[30,40] and row2=[60,40] give
	/// chances[0]={60,30,10} and chances[1]={40,40,20}. Row 0 sets the length, so rows 1 and 2 need
	/// at least as many entries.
	/// </summary>
	private void LoadChance() {

		for (int i = 0, l = bulleyesEntrypointsChancesBO[0].entrypoint_tier.Length; i < l; i++) {
			chances.Add(i,new int[]{ bulleyesEntrypointsChancesBO[2].entrypoint_tier[i],
				bulleyesEntrypointsChancesBO[1].entrypoint_tier[i],
				bulleyesEntrypointsChancesBO[0].entrypoint_tier[i]});
		}
	}

	/// <summary>
	/// Clusters of 0 or less are skipped. A repeated cluster number would make Dictionary.Add
	/// throw.
	/// </summary>
	private void LoadVisibles() {
		for (int i = 0, l = bulleyesClusterBO.Length; i < l; i++) {
			if(bulleyesClusterBO[i].cluster > 0)
				itemsByZone.Add(bulleyesClusterBO[i].cluster, bulleyesClusterBO[i].diana_tier);
		}
	}

}
