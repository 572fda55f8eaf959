/*
 * Chooses and saves the car discount offers currently shown, drawing them from the DAO's offer
 * list. ActiveCarOffers clears the selection and picks at most one blueprint-type offer and one
 * hard-currency offer. It keeps only offers the player cannot yet afford after the discount, then
 * saves and raises OnCarDiscountOfferChange. ReloadCarOffers only clears and saves. Each
 * CarDiscountOffer buys its car at offerPrize through ManagerBilling.Buy and passes
 * GiveCarDiscount as the callback, which unlocks the car and logs analytics.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class CarDiscountOffer
{
    public int carID;
    public CurrencyType currency;
    /// <summary>
    /// Subtracted from the car's price in the same currency when deciding whether to offer it;
    /// BuyCarWithDiscount also charges this amount.
    /// </summary>
    public int offerPrize;
    public int percentage;

    public CarDiscountOffer(int carID, CurrencyType currency, int amountToDiscount, int percentage)
    {
        this.carID = carID;
        this.currency = currency;
        this.percentage = percentage;
        this.offerPrize = amountToDiscount;
    }
    /// <summary>
    /// Method allow to buy s car with your discount
    /// </summary>
    /// <param name="car">Car.</param>
    public void BuyCarWithDiscount(CarInfo car)
    {
        // carId and selected are stored on the instance because GiveCarDiscount runs later as a
        // callback with no arguments.
        this.carId = car.ID;
        // Only the currency of the car's price is reused; the amount charged is offerPrize.
        Price carPrice=System.Array.Find(car.prices,x=>x.currency==currency);
        this.selected = new Price(offerPrize, carPrice.currency);
        ManagerBilling.instance.Buy(GiveCarDiscount, this.selected);
    }
    public int carId;
    public Price selected;
    void GiveCarDiscount()
    {
        ManagerCarInfo.instance.GetCarInfoById(carId).Unlock();
        // Analytics get the paid amount in the hard-currency slot or in the other slot, depending
        // on the offer currency, with zero in the slot not used.
        ManagerAnalitycs.instance.UnlockCar(carId, currency == CurrencyType.HARD_CURRENCY ? selected.amount : 0, currency == CurrencyType.HARD_CURRENCY ? 0 : selected.amount,percentage);
    }

    /// <summary>
    /// Never returns 0: equal percentages give -1, so this orders by ascending percentage and does
    /// not treat ties as equal.
    /// </summary>
    internal int CompareTo(CarDiscountOffer i1){
        return percentage<=i1.percentage?-1:1;
    }

}

[System.Serializable]
public class _ManagerDiscountCarOffer
{
    public List<CarDiscountOffer> carOfferSelected = new List<CarDiscountOffer>();
}

public class ManagerCarDiscountOffer : Singleton<ManagerCarDiscountOffer>
{
    string TAG = "ManagerCarDiscountOffer";
    /// <summary>
    /// The full offer catalogue, refreshed on every Load; only dataManager.carOfferSelected is
    /// saved.
    /// </summary>
    List<CarDiscountOffer> availablesCarOffersInput = new List<CarDiscountOffer>();

    private string PLAYER_PREFS_KEY { get { return Application.bundleIdentifier + "_ManagerCarDiscountOffer"; } }
    public _ManagerDiscountCarOffer dataManager = new _ManagerDiscountCarOffer();

    #region CallBack

    public delegate void CarDiscountOfferChangeCallBack();
    public static event CarDiscountOfferChangeCallBack OnCarDiscountOfferChange;

    public delegate void CarDiscountOfferReloadCallBack();
    public static event CarDiscountOfferReloadCallBack OnCarDiscountOfferReload;
    public bool isCarOfferAvailable
    {
        get { return dataManager.carOfferSelected != null && dataManager.carOfferSelected.Count>0; }
    }

	#endregion
	#region INIT
	void OnEnable()
	{
		AutoLoad.OnAutoLoadSignal += Load;
	}

	void OnDisable()
	{
		AutoLoad.OnAutoLoadSignal -= Load;  
	}

	void Start()
	{
		Load ();
	}


    void Save()
    {
        ManagerPlayerPrefs.instance.SetString(PLAYER_PREFS_KEY, JsonUtility.ToJson(this.dataManager));
    }

    void Load()
    {
        availablesCarOffersInput = EconomyManager.instance.carDiscountOfferDAO.GetCarOffers();
        string json = ManagerPlayerPrefs.instance.GetString(PLAYER_PREFS_KEY, string.Empty);
        if (json != string.Empty && json != "{}")
        {
            try
            {
                // Restored into a new object, and then only the selection list is copied, so
                // dataManager itself stays the same instance.
                _ManagerDiscountCarOffer savedData = new _ManagerDiscountCarOffer();
                JsonUtility.FromJsonOverwrite(json, savedData);
                this.dataManager.carOfferSelected = savedData.carOfferSelected;
            }
            catch (System.InvalidCastException castException)
            {
                Logger.LogWarning(TAG,"Elemento mal parseado en Load: "+castException.Message);
                LoadDefault();
            }
        }
        else
        {
            LoadDefault();
        }
    }

    void LoadDefault()
    {
        // With no saved selection, new offers are drawn at once, which also saves and raises the
        // change event.
        dataManager.carOfferSelected = new List<CarDiscountOffer>();
        ActiveCarOffers();
    }
	#endregion
	#region DISCOUNT OFFER 
	public void ReloadCarOffers()
    {
        dataManager.carOfferSelected.Clear();
        Save();
        if (OnCarDiscountOfferReload != null) OnCarDiscountOfferReload();
        
    }

    public void ActiveCarOffers()
    {
        dataManager.carOfferSelected.Clear();
        // Blueprint offers are picked first, so the blueprint offer comes before the hard-currency
        // one in the list that ManagerBundle.ActiveBundle searches.
        GetOfferByType(true);
        GetOfferByType(false);
        Save();
        if (OnCarDiscountOfferChange != null) OnCarDiscountOfferChange();
        
    }

	/// <summary>
	/// For each car, gathers that car's DAO offers in the requested currency family, where any
	/// non-hard currency counts as blueprint. It keeps the offers the player cannot afford after
	/// the discount and appends one candidate chosen with VelriTro.Range. Example: price 100,
	/// offerPrize 30 and balance 50 give amountToPay 70, and since 50 &lt; 70 the offer is kept; a
	/// balance of 80 discards it.
	/// </summary>
	void GetOfferByType(bool isBluePrint)
    {
        CarInfo[] cars = Singleton<ManagerCarInfo>.instance.GetCars();
        List<CarDiscountOffer> carOfferFinalSelect = new List<CarDiscountOffer>();
        if (cars.Length > 0)
        {
            for (int i = 0, max = cars.Length; i < max; i++)
            {
                CarInfo carInfo = cars[i];
                CarDiscountOffer[] founded = System.Array.FindAll(availablesCarOffersInput.ToArray(), x => x.carID == carInfo.ID && ((isBluePrint && x.currency != CurrencyType.HARD_CURRENCY) || (!isBluePrint && x.currency == CurrencyType.HARD_CURRENCY)));
                for (int j = 0, maxC = founded.Length; j < maxC; j++)
                {
                    Price price = System.Array.Find(carInfo.prices, x => x.currency == founded[j].currency);
                    // Cars with no price in that currency, or a price of zero, are skipped.
                    if (price == null || price.amount == 0) continue;
                    float amountToPay = price.amount - founded[j].offerPrize;

                    if (ManagerBilling.instance.GetBalance(price.currency) < amountToPay)
                    {///TIENES ACTIVA UNA COFERTA VALIDA
                        carOfferFinalSelect.Add(founded[j]);
                    }
                    else
                    {
                        Logger.Log(TAG, "Descartada oferta por tener dinero suficiente para comprar el coche: " + (!isBluePrint?"HARD CURRENCY":"BLUEPRINT"));
                    }
                }
            }
            ///RECORREMOS TODOS LOS COCHES Y HEMOS SACADO AQUELLOS QUE ESTÉN EN OFERTA
            //UNA VEZ TENGO CANDIDATOS VEMOS ALEATORIAMENTE CUAL SELECCIONAMOS

            if (carOfferFinalSelect.Count > 0)
            {
                dataManager.carOfferSelected.Add(carOfferFinalSelect[VelriTro.Range(0, carOfferFinalSelect.Count)]);
            }
            else
            {
                Logger.Log(TAG, "No se han encontrado ofertas candidatas, por tanto no ofrecemos ofertas de tipo" + (!isBluePrint?"HARD CURRENCY":"BLUEPRINT"));
            }
        }
        else
        {///NO TIENE CARROS QUE MEJORAR,POR LO TANTO NO APARECEN OFERTAS DE DESCUENTO
            Logger.Log(TAG, "No se han encontrado coches bloqueados, por tanto no ofrecemos ofertas de tipo " + (!isBluePrint?"HARD CURRENCY":"BLUEPRINT"));
        }

    }

    /// <summary>
    /// Returns the first selected offer that matches both the currency and the car, or null.
    /// </summary>
    public CarDiscountOffer GetOfferByCurrencyType(CurrencyType currencyType, int carID)
    {
        foreach (CarDiscountOffer currentCarDiscount in dataManager.carOfferSelected)
        {
            if (currentCarDiscount.currency == currencyType && currentCarDiscount.carID == carID)
            {
                return currentCarDiscount;
            }
        }
        return null;

    }
    /// <summary>
    /// Unlike GetOfferByCurrencyType, returns every selected offer for the car, which may be an
    /// empty array.
    /// </summary>
    public CarDiscountOffer[] GetOffersByCarId(int carId)
    {

        return System.Array.FindAll(dataManager.carOfferSelected.ToArray(), x => x.carID == carId);
    }

    #endregion
}
