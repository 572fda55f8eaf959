/*
 * One car tile in the garage strip. It shows the car icon, a selected frame, and at most one of
 * three badges: available, locked or upgradeable. While enabled it subscribes to unlock, level-up,
 * currency-balance and discount-offer events, and it recomputes its badges when any of them fires.
 * The grid creates it, sets carInfo and calls Init. Selection is driven from outside through
 * UpdateUISelected, which also changes the tile's scale tween and its draw depth.
 */
using UnityEngine;
using System;

public class GUIWdScrollCarElement : MonoBehaviour
{
	public CarInfo carInfo;
	public UISprite spCar;
	public UISprite spBorder;
	public UIWidget wdSelected;
	public UIWidget wdLocked;
	public UIWidget wdAvailable;
	public UIWidget wdUpgradeable;

	[Header ("UI Corner Coche bloequeado")]
	public UILabel icTriangle10;
	public UILabel icTriangle11;
	public UILabel icLock;
	public UILabel icOffer;

	[Header ("Elementos que cambian de profundidad")]
	public UIWidget[] spDepthArray;

	void OnEnable ()
	{
		// Every subscription here is paired with a matching removal in OnDisable, so a disabled
		// tile does not react to events.
		CarInfo.OnCarInfoUnlocked += UpdateStatus;
		CarProgressController.OnCarProgressLevelUp += OnCarProgressLevelUp;
		BillingEvents.OnCurrencyBalanceChanged += OnCurrencyBalanceChanged;
		ManagerCarDiscountOffer.OnCarDiscountOfferReload += OnCarDiscountOfferReload;
		ManagerCarDiscountOffer.OnCarDiscountOfferChange += OnCarDiscountOfferReload;
	}

	void OnDisable ()
	{
		CarInfo.OnCarInfoUnlocked -= UpdateStatus;
		CarProgressController.OnCarProgressLevelUp -= OnCarProgressLevelUp;
		BillingEvents.OnCurrencyBalanceChanged -= OnCurrencyBalanceChanged;
		ManagerCarDiscountOffer.OnCarDiscountOfferReload -= OnCarDiscountOfferReload;
		ManagerCarDiscountOffer.OnCarDiscountOfferChange -= OnCarDiscountOfferReload;
	}

	void OnCarDiscountOfferReload ()
	{
		UpdateStatus ();
	}

	/// <summary>
	/// A level-up reports one car, so the tile ignores it unless that car is this tile's car.
	/// </summary>
	void OnCarProgressLevelUp (CarInfo _carInfo)
	{
		if(carInfo.ID != _carInfo.ID)
		{
			return;
		}
		
		UpdateStatus ();
	}

	void OnCurrencyBalanceChanged (CurrencyType currency)
	{
		UpdateStatus ();
	}

	public void Init ()
	{
		// The sprite name is the car ID appended to "CarIcon". For example, ID 3 gives "CarIcon3".
		spCar.spriteName = "CarIcon" + carInfo.ID;
		UpdateStatus();
	}

	/// <summary>
	/// Tapping the car that is already selected does nothing. Otherwise the tile shows that car and
	/// replays the strip's intro tweens.
	/// </summary>
	public void SelectCar ()
	{
		if(carInfo.ID != Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID)
		{
			GUIControllerMainMenu.instance.garageCarsManager.ShowCarWithID(carInfo.ID);
			ActivateTweens();
		}
	}

	public void UpdateStatus ()
	{
		// Fetches the current CarInfo for this ID. If none is found, the tile hides all three
		// badges and keeps its old carInfo.
		CarInfo refreshed = Singleton<ManagerCarInfo>.instance.GetCarInfoById (carInfo.ID, false);
		
		if (refreshed == null)
		{
			NGUITools.SetActive (wdAvailable.gameObject, false);
			NGUITools.SetActive (wdLocked.gameObject, false);
			NGUITools.SetActive (wdUpgradeable.gameObject, false);
			return;
		}

		carInfo = refreshed;

		NGUITools.SetActive (wdAvailable.gameObject, false);
		NGUITools.SetActive (wdLocked.gameObject, false);
		NGUITools.SetActive (wdUpgradeable.gameObject, false);

		if(!carInfo.IsUnlock())
		{
			// A locked car is marked available when the player's balances cover any of its offer
			// prices.
			if(Singleton<ManagerBilling>.instance.CheckAnyBalances(carInfo.pricesInOffers))
			{
				NGUITools.SetActive (wdAvailable.gameObject, true);
			}
			else
			{
				NGUITools.SetActive (wdLocked.gameObject, true);

				CarDiscountOffer[] offers = Singleton<ManagerCarDiscountOffer>.instance.GetOffersByCarId (carInfo.ID);

				if (offers != null && offers.Length > 0) 
				{
					icTriangle10.color = Singleton<GUIUtils>.instance.MisionNaranjaBase;
					icTriangle11.color = Singleton<GUIUtils>.instance.MisionNaranjaBorde;
					NGUITools.SetActive (icLock.gameObject, false);
					NGUITools.SetActive (icOffer.gameObject, true);

					// Sorts the offers by percentage in ascending order, so the label shows the
					// lowest percentage.
					Array.Sort(offers, delegate(CarDiscountOffer i1, CarDiscountOffer i2)
					              {
						if(i1.percentage <= i2.percentage)
						return -1;
						else
						return 1;});

					icOffer.text = offers[0].percentage + "%";

				}
				else
				{
					icTriangle10.color = Singleton<GUIUtils>.instance.RojoPrincipal;
					icTriangle11.color = Singleton<GUIUtils>.instance.RojoReborde;
					NGUITools.SetActive (icLock.gameObject, true);
					NGUITools.SetActive (icOffer.gameObject, false);
				}
			}
		}

		// An unlocked car that is not at its top level is marked upgradeable when the balances
		// cover the next level's prices.
		if(carInfo.IsUnlock())
		{
			if(!carInfo.carProgress.isHighLevel() && Singleton<ManagerBilling>.instance.CheckBalances(carInfo.carProgress.GetNextLevel().prices))
			{
				NGUITools.SetActive (wdUpgradeable.gameObject, true);
			}
		}
	}
	
	public void UpdateUISelected(bool selected)
	{	
		if(selected)
		{
			NGUITools.SetActive (wdSelected.gameObject, true);
		}
		else
		{
			NGUITools.SetActive (wdSelected.gameObject, false);
		}

		// The TweenScale on this tile grows it when it is selected and shrinks it back when it is
		// deselected.
		var tween = gameObject.GetComponent<TweenScale> ();

		ConfigureDepth (selected);
			
		if(selected)
		{
			tween.PlayForward();
			SelectedIsPurchased(carInfo.IsUnlock());
		}
		else
		{
			tween.PlayReverse();
			spBorder.color = Singleton<GUIUtils>.instance.GrisClaroFill;
		}
	}
	
	/// <summary>
	/// Each select raises every listed widget's depth by 10 and each deselect lowers it by 10.
	/// Depths return to their original values only when select and deselect calls alternate.
	/// </summary>
	private void ConfigureDepth (bool selected)
	{
		if(selected)
		{
			//Poner delante de
			foreach (UIWidget sp in spDepthArray)
			{
				sp.depth += 10;
			}
		}
		else
		{
			//Poner detras
			foreach (UIWidget sp in spDepthArray)
			{
				sp.depth -= 10;
			}
		}
	}
	
	/// <summary>
	/// The border is VerdeAguaClaro for an owned car and RojoPrincipal for a locked one.
	/// </summary>
	private void SelectedIsPurchased(bool purchased)
	{
		if(purchased)
		{
			spBorder.color = Singleton<GUIUtils>.instance.VerdeAguaClaro;
		}
		else
		{
			spBorder.color = Singleton<GUIUtils>.instance.RojoPrincipal;
		}
	}

	/// <summary>
	/// Starts the grid's four tweens from the beginning with a 0.5 delay. Only tA_1's delay is
	/// saved, and that one value is written back to all four tweens after they start.
	/// </summary>
	private void ActivateTweens ()
	{
		var parent = GetComponentInParent<GUIWdCarsGrid>();
		float originalDelay = parent.tA_1.delay;
		
		parent.tA_1.delay = 0.5f;
		parent.tA_2.delay = 0.5f;
		parent.tP_1.delay = 0.5f;
		parent.tP_2.delay = 0.5f;
		
		parent.tA_1.ResetToBeginning();
		parent.tA_2.ResetToBeginning();
		parent.tP_1.ResetToBeginning();
		parent.tP_2.ResetToBeginning();
		
		parent.tA_1.PlayForward();
		parent.tA_2.PlayForward();
		parent.tP_1.PlayForward();
		parent.tP_2.PlayForward();
		
		parent.tA_1.delay = originalDelay;
		parent.tA_2.delay = originalDelay;
		parent.tP_1.delay = originalDelay;
		parent.tP_2.delay = originalDelay;
	}

}
