/*
 * A purchase result popup. Init sets the icon and, for pack gains, the amount granted. Back or
 * Cancel destroys the popup, and when wrong is set on enable a negative click sound plays.
 */
using UnityEngine;

public class GUIWdPurchaseFinishController : MonoBehaviour {

	public UISprite spIcon;
	public UILabel lbAmount;

	public bool wrong = false;

	void OnEnable(){
		Singleton<BackButton>.instance.AddAction(Cancel);
		if (wrong){
			Singleton<GUIAudioController>.instance.PlayAudioClip(GUIAudioClip.negativeClic);
		}
	}

	void OnDestroy(){
		Singleton<BackButton>.instance.RemoveAction(Cancel);
	}

	public void Init(VirtualMarket virtualObject, bool isNegative){
		// These are exact type checks: offers and bundles share the offer sprite and hide the
		// amount, and subclasses of those types fall through to the later branches.
		if (virtualObject.GetType() == typeof(VirtualOffer)){
			spIcon.spriteName = "SpOfferPopUp";
			NGUITools.SetActive(lbAmount.gameObject, false);
		}else if (virtualObject.GetType() == typeof(VirtualBundle)){
			spIcon.spriteName = "SpOfferPopUp";
			NGUITools.SetActive(lbAmount.gameObject, false);
		}else if (virtualObject.gain.GetType() == typeof(BillingGainTicketRefill)){
			spIcon.spriteName = "TicketsPopup";
			NGUITools.SetActive(lbAmount.gameObject, false);
		}else{
			spIcon.spriteName = Singleton<GUIUtils>.instance.CreditStoreToKey(virtualObject.creditStore);
			// Only BillingGainPack gains show an amount, formatted with GUIUtils' culture
			// grouping; any other gain type destroys the popup at once.
			if (virtualObject.gain.GetType() == typeof(BillingGainPack)){
				Price price = ((BillingGainPack)virtualObject.gain).gain;
				lbAmount.text = price.amount.ToString(
				"N0",
				Singleton<GUIUtils>.instance.ci);
				NGUITools.SetActive(lbAmount.gameObject, true);
			}else{
				Cancel();
			}
		}
	}
	
	public void Cancel(){
		Destroy(gameObject);
	}
}
