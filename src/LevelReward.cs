/*
 * A level reward that gives its configured currency through ManagerBilling and then logs two error
 * messages.
 */
using UnityEngine;

[System.Serializable]
public class LevelReward : DRATAVIOReward{
	public Price currency;

	public override void GiveReward (){
		Singleton<ManagerBilling>.instance.Give(currency);
		Logger.LogError("HAY QUE RECARGAR LA RULETA DEL JUGADOR!!!!!!!");
		Logger.LogError("HAY QUE DAR TICKETS DE PRUEBAS!!!!!!!");
	}

}
