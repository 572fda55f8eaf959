/*
 * Tells the player an amount can't be paid and shows the amount needed. It sets up two credit
 * store buttons with the first pack that covers the amount and the pack after it, and each button
 * closes the popup through Cancel. The store link is hidden while ManagerCreditStore's rewind flag
 * is set. While the popup exists, back closes it.
 */
using UnityEngine;

public class GUIWdNotifyHC : MonoBehaviour {

	public UILabel lblAmountNeeded;

	public GUIWdCreditStoreButton guiWdCreditStoreButton1;
	public GUIWdCreditStoreButton guiWdCreditStoreButton2;
	
	public UIWidget wdGoToStore;

	void OnEnable(){
		NGUITools.SetActive(wdGoToStore.gameObject, !Singleton<ManagerCreditStore>.instance.isRewindOpened);
		Singleton<BackButton>.instance.AddAction(Cancel);
	}
	
	void OnDestroy(){
		Singleton<BackButton>.instance.RemoveAction(Cancel);
	}
		
	public void Cancel() {
		try {
			if (this.gameObject != null)
				Destroy (this.gameObject);
		}
		catch (System.NullReferenceException) {

		}
	}
	
	public void GoToCreditStore() {
		// GUIWdCreditStoreController reads this flag in OnEnable to make back close the store, and
		// resets it on disable.
		Singleton<ManagerBilling>.instance.OpenFromNeedHard = true;
		Singleton<ManagerCreditStore>.instance.LoadCreditStore();
		Singleton<ManagerAnalitycs>.instance.IAPStoreAccess(Analitycs_ACCESS_ATRIBUTION_TYPE.PANEL_INSUFICIENT_HC);
		Cancel();
	}
	
	public void Init(int amountToPay) {
		lblAmountNeeded.text = string.Format(Localization.Get("shop_not_enough_sc"), amountToPay);


		// Used as-is when no pack covers the amount.
		CreditStore c1 = CreditStore.DEFINITIVE_PACK;
		CreditStore c2 = CreditStore.DEFINITIVE_PACK;

		// Indexes 0 to 5 line up with MINI through DEFINITIVE in the assignments below, and later
		// indexes are read only when earlier packs fall short. For example, if packs[0] grants
		// less than amountToPay but packs[1] grants at least that much, the buttons show
		// SMALL_PACK and MEDIUM_PACK.
		if (Singleton<ManagerBilling>.instance.storeAssets.packs[0].gainPack().amount >= amountToPay){
			c1 = CreditStore.MINI_PACK;
			c2 = CreditStore.SMALL_PACK;
		}else if (Singleton<ManagerBilling>.instance.storeAssets.packs[1].gainPack().amount >= amountToPay){
			c1 = CreditStore.SMALL_PACK;
			c2 = CreditStore.MEDIUM_PACK;
		}else if (Singleton<ManagerBilling>.instance.storeAssets.packs[2].gainPack().amount >= amountToPay){
			c1 = CreditStore.MEDIUM_PACK;
			c2 = CreditStore.BIG_PACK;
		}else if (Singleton<ManagerBilling>.instance.storeAssets.packs[3].gainPack().amount >= amountToPay){
			c1 = CreditStore.BIG_PACK;
			c2 = CreditStore.MEGA_PACK;
		}else if (Singleton<ManagerBilling>.instance.storeAssets.packs[4].gainPack().amount >= amountToPay){
			c1 = CreditStore.MEGA_PACK;
			c2 = CreditStore.DEFINITIVE_PACK;
		}else if (Singleton<ManagerBilling>.instance.storeAssets.packs[5].gainPack().amount >= amountToPay){
			c1 = CreditStore.DEFINITIVE_PACK;
			c2 = CreditStore.DEFINITIVE_PACK;
		}

		guiWdCreditStoreButton1.UpdateInfo(c1, Cancel);
		guiWdCreditStoreButton2.UpdateInfo(c2, Cancel);

	}
		
}
