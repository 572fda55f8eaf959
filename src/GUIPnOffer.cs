/*
 * Shows the current shop offer. When a bundle exists, it shows the bundle widget with a blueprint
 * sprite and the discount; otherwise it shows the plain offer widget. A countdown label is
 * rewritten every frame. OnEnable adds the localization, bundle and currency subscriptions and
 * OnDisable removes them, and each event ends in Refresh or a widget swap.
 */
using UnityEngine;

public class GUIPnOffer : MonoBehaviour
{
	//-------------------------------------------------------------------------------------------
	public UIWidget wdBundle;
	//-------------------------------------------------------------------------------------------
	public UIWidget wdOffer;
	//-------------------------------------------------------------------------------------------
	public UILabel lbCrono;
	//-------------------------------------------------------------------------------------------
	public UISprite spCar;
	//-------------------------------------------------------------------------------------------
	public UILabel lbDiscount;
	//-------------------------------------------------------------------------------------------
	public UILabel lbTitle;
	//-------------------------------------------------------------------------------------------
	private Bundle bundle;
	//-------------------------------------------------------------------------------------------
	[Header("PopUp Oferta")]
	//-------------------------------------------------------------------------------------------
	public GameObject pnPopUpCurrentOffert;
	//-------------------------------------------------------------------------------------------
	GameObject currentUIRoot
	{
		get
		{
			// Takes the first registered UIRoot and returns the GameObject of its child UICamera,
			// which ShowPopUp uses as the popup's parent. At least one UIRoot with a camera must
			// exist.
			return UIRoot.list[0].GetComponentInChildren<UICamera>().gameObject;
		}
	}
	//-------------------------------------------------------------------------------------------
	void OnEnable()
	{
		Localization.onLocalize += Refresh;

		ManagerBundle.OnBundleChange += OnBundleChange;
		ManagerBundle.OnBundleReload += OnBundleReload;
		BillingEvents.OnCurrencyBalanceChanged += Refresh;
		// Reads the current bundle right after subscribing, so the panel is correct at once
		// instead of waiting for the next bundle event.
		bundle = Singleton<ManagerBundle>.instance.currentBundle;
		
		if(bundle == null)
		{
			OnBundleReload();
		}	
		else
		{
			OnBundleChange(bundle);
		}
		
	}

	void OnDisable()
	{
		Localization.onLocalize -= Refresh;
		
		ManagerBundle.OnBundleChange -= OnBundleChange;
		ManagerBundle.OnBundleReload -= OnBundleReload;
		BillingEvents.OnCurrencyBalanceChanged -= Refresh;
	}
	//-------------------------------------------------------------------------------------------
	void Update()
	{
		if (!ManagerTime.instance.isInternetAvailable)
		{
			// Without internet the label shows dashes instead of the chronometer's remaining time.
			lbCrono.text = "--:--:--";
		}
		else
		{
			lbCrono.text = Converter.SecondsToHhMmSs(Singleton<IAPChronometer>.instance.chronoController.data.timeLeft,false);
		}
	}
	//-------------------------------------------------------------------------------------------
	void OnBundleChange(Bundle bundle)
	{
		this.bundle = bundle;
		
		// The checks let either widget be left unassigned.
		if(wdBundle) NGUITools.SetActive(wdBundle.gameObject, true);
		if(wdOffer) NGUITools.SetActive(wdOffer.gameObject, false);
		
		Refresh();
	}

	void OnBundleReload()
	{
		if(wdBundle) NGUITools.SetActive(wdBundle.gameObject, false);
		if(wdOffer) NGUITools.SetActive(wdOffer.gameObject, true);
	}

	public void ShowPopUp()
	{
		NGUITools.AddChild(currentUIRoot, pnPopUpCurrentOffert);
	}

	/// <summary>
	/// Matches the currency-balance event signature; the currency type is not used.
	/// </summary>
	void Refresh(CurrencyType currencyType)
	{
		Refresh();
	}
	
	void Refresh()
	{
		// The title is set even when no bundle is stored; only the sprite and discount need one.
		if(Singleton<ManagerBundle>.instance.data.isStarterPack)
		{
			lbTitle.text = Localization.Get("offer_starter");
		}
		else
		{
			lbTitle.text = Localization.Get("offer_limited");
		}

		if(bundle == null)
		{
			return;
		}
		
		spCar.spriteName = GUIUtils.instance.GetBluePrintFromCurrencyType(bundle.bluprintsCurrency);
		lbDiscount.text = bundle.discount.ToString();
	}
}
