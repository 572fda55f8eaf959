/*
 * Gives the price through ManagerBilling; exp is not granted here.
 */
using UnityEngine;

[System.Serializable]
public class RewardDailyMission : DRATAVIOReward {

	public int exp;
	public Price price;

	public override void GiveReward (){
		Singleton<ManagerBilling>.instance.Give(price);
	}

}
