/*
 * A timed store offer tied to one credit store type. isAvailable and Buy find its billing item
 * through ManagerBilling, and Give unlocks each listed car and credits each listed price. Update
 * lets one instance point to a new pack type, as ManagerOffer does with its recommended offer.
 */
using UnityEngine;

[System.Serializable]
public class Offer
{
	#region CONFIGURATION

	[Header ("PROPIEDADES")]
	public CreditStore creditStore;
	public float time;
	[Header ("ELEMENTOS A DAR CON LA COMPRA")]
	public CarInfo[] carIdUnlock;
	public  Price[] cash;

	#endregion
	#region CONSTRUCTOR
	public Offer(CreditStore creditStore)
	{
		this.creditStore=creditStore;
	}
	#endregion
	#region PROPIERTIES
	public bool isAvailable{get{ 
			VirtualMarket vm = ManagerBilling.instance.GetVirtualItemByCreditStore(creditStore);
			// Available only while the item exists, is marked available and has not been given.
			return (vm != null && vm.isAvaliable && !vm.wasGiven);
		}}
	#endregion
	#region METHODS

	public void Update(CreditStore creditStore)
	{
		this.creditStore=creditStore;

	}

	public void DrawGUI(UISprite spIcon)
	{
		spIcon.spriteName = GUIUtils.instance.CreditStoreToKey (creditStore);
	}

	public void Give()
	{
		if(carIdUnlock!=null && carIdUnlock.Length>0)
		{

			for (int i = 0,max=carIdUnlock.Length; i < max; i++)
			{
				Singleton<ManagerCarInfo>.instance.GetCarInfoById(carIdUnlock[i].ID, true).Unlock ();
			}
		}
		if(cash!=null && cash.Length>0)
		{

			for (int i = 0,max= cash.Length; i < max; i++)
			{
				ManagerBilling.instance.Give (cash[i]);
			}
		}
	}

	public void Buy()
	{
        ManagerBilling.instance.GetVirtualItemByCreditStore(creditStore).Buy();
    }

	#endregion
}
