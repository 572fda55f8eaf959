/*
 * Builds MissionData for a mission type by joining each mission row with its slot row and reward
 * row, matched on mission_id.
 */
using UnityEngine;
using System;


[System.Serializable]
public class MissionDAO : GenericDAO
{
	[SerializeField]
	private MissionsBO[] missionsBO;
	[SerializeField]
	private MissionsRewardsBO[] missionsRewardsBO;
	[SerializeField]
	private SlotsBO[] slotsBO;

	public MissionDAO (EconomyBO economyData): base(economyData)
	{
		missionsBO = economyData.missions;
		missionsRewardsBO = economyData.missions_rewards_per_cars;
		slotsBO = economyData.slots;
	}

	/// <summary>
	/// Keeps the matching missions in source order and returns one MissionData per mission.
	/// </summary>
	public MissionData[] GetMissionsDataByType(MissionType type)
	{
		MissionsBO[] missions = Array.FindAll (missionsBO, x => x.mission_type_id == (int)type);
		if (missions != null) {
			MissionData[] datas = new MissionData[missions.Length];
			for (int i = 0, max = missions.Length; i < max; i++) {
				MissionsBO mission = missions [i];
				datas [i] = new MissionData (mission.mission_id, (MissionType)mission.mission_type_id, mission.value, mission.value_extra, mission.activation_timer, mission.deactivation_timer, GetSlot (mission.mission_id), GetRewards (mission.mission_id));
			}
			return datas;
		} else {
			return null;
		}
	}

	/// <summary>
	/// Uses the first reward row for the mission. Each entry of its car array becomes one
	/// hard-currency Price. Returns null when no row matches.
	/// </summary>
	private Price[] GetRewards(int missionId)
	{
		MissionsRewardsBO reward = Array.Find (missionsRewardsBO, x => x.mission_id == missionId);
		if (reward != null) {
			Price[] prices = new Price[reward.car.Length];
			for (int i = 0, max = prices.Length; i < max; i++) {
				prices [i] = new Price (reward.car [i], CurrencyType.HARD_CURRENCY);
			}
			return prices;
		} else {
			return null;
		}

	}

	/// <summary>
	/// Packs the first matching slot row's three values into x, y and z.
	/// </summary>
	private Vector3 GetSlot(int missionId)
	{
		SlotsBO slots = Array.Find (slotsBO, x => x.mission_id == missionId);
		return new Vector3 (slots.slot_1, slots.slot_2, slots.slot_3);
	}
}
