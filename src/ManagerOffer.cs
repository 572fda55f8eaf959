/*
 * Rotates a timed sequence of store pack offers. _ManagerOfferData holds the current offer, a
 * shuffled order of pack types, the position in that order and the time left, and is saved as
 * JSON. AddTime counts down, and MoveNext moves through the order and skips unavailable offers.
 * Past the end, ReloadOffer picks a recommended pack and reshuffles. Buying the current offer also
 * advances, and so does finishing a non-offer market purchase whose id matches the last bought
 * pack.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class _ManagerOfferData
{
    public int currentPos;
    public Offer currentOffert;
    public List<CreditStore> orden = new List<CreditStore>();
    public float timeToNext = -1;
    /// <summary>
    /// Id of the last offer bought through OnGiveVirtualOffer; it is left out of the
    /// recommended-pack draw.
    /// </summary>
    public string lastPackBuy=string.Empty;
}

public class ManagerOffer : Singleton<ManagerOffer>, ITimeable
{
	#region CONFIGURATION
	public Offer ofertaRecomenda;
	public Offer ofertaInicial = new Offer(CreditStore.PACK_STARTER);
	public Offer[] ofertas = new Offer[] { new Offer(CreditStore.PACK_1),new Offer(CreditStore.PACK_2),new Offer(CreditStore.PACK_3) };
	#endregion
	#region PRPOPERTIES
    [HideInInspector]
    public _ManagerOfferData datas;

	string playerPrefsKey{ get{ return Application.bundleIdentifier + "_KEY_OFFER_"; } }

    #endregion
    #region CALLBACK
    public delegate void OfferChangeCallBack(Offer newOffer);
	public static event OfferChangeCallBack OnOfferChange;

	public delegate void OfferPurchaseCallBack(Offer newOffer);
	public static event OfferPurchaseCallBack OnOfferPurchase;

	#endregion

	#region INIT

    void Start()
	{
		Load();
	}

	void OnEnable()
	{
		BillingEvents.OnItemMarketPurchaseFinish+=OnItemMarketPurchaseFinish;
        BillingEvents.OnStoreInitialized += LoadFirstOffer;
        VirtualOffer.OnGiveVirtualOffer+= OnGiveVirtualOffer;
        AutoLoad.OnAutoLoadSignal += Load;  
      	}

	void OnDisable()
	{
        BillingEvents.OnItemMarketPurchaseFinish-=OnItemMarketPurchaseFinish;
        BillingEvents.OnStoreInitialized -= LoadFirstOffer;
        VirtualOffer.OnGiveVirtualOffer-= OnGiveVirtualOffer;
        AutoLoad.OnAutoLoadSignal -= Load;  
           }
  
    public void AddTime(double timeAmount)
    {
        // Example: timeToNext 5 with 7 elapsed gives -2 and advances once; the new offer's full
        // time replaces the remainder, so the extra 2 is dropped.
        datas.timeToNext-= (float)timeAmount;
        if (datas.timeToNext < 0)
        {
            MoveNext();

        }

    }
    void OnItemMarketPurchaseFinish(string id)
    {
        VirtualMarket vm = ManagerBilling.instance.GetVirtualItemById(id);
        // Only items that are not VirtualOffer count here; offer purchases are handled in
        // OnGiveVirtualOffer.
        if (vm.GetType() != typeof(VirtualOffer))
        {
            if (id == datas.lastPackBuy)
            {
                MoveNext();
            }
        }
    }
	public void OnGiveVirtualOffer(string id)
	{
        Offer of=GetOfferById(id);
        // Offers other than the current one are ignored; the match is by credit store type.
        if (of.creditStore == datas.currentOffert.creditStore)
        {

            datas.lastPackBuy = id;
            MoveNext();
            if (OnOfferPurchase != null) OnOfferPurchase(GetOfferById(id));
        }

    }

    void MoveNext()
    {

        datas.currentPos ++;

        if (datas.currentPos >= datas.orden.Count)
        {
         
            ReloadOffer();
        }
        else
        {
            // An unavailable offer is skipped by recursing, which advances again until it reaches
            // an available offer or the end of the order.
            datas.currentOffert = System.Array.Find(ofertas, x => x.creditStore == datas.orden[datas.currentPos]);
            if (!datas.currentOffert.isAvailable)
            {
                MoveNext();
            }

        }
        datas.timeToNext = datas.currentOffert.time;
        if(OnOfferChange!=null)OnOfferChange(datas.currentOffert);

    }

    void ReloadOffer()
    {
        // Candidates are all store packs except the last bought one and one fixed pack id; the
        // pick uses UnityEngine.Random.
        VirtualCurrencyPack[]  availables= System.Array.FindAll(ManagerBilling.instance.storeAssets.packs, x => x.id!=datas.lastPackBuy&&x.id!="com.dratavio.cars.mini");
        VirtualCurrencyPack creditStore= availables[Random.Range(0,availables.Length)] ;
        ofertaRecomenda.Update(creditStore.creditStore);
        datas.currentOffert = ofertaRecomenda;
        // Position -1 puts the recommended offer before the order, so the next MoveNext starts at
        // the first shuffled entry.
        datas.currentPos = -1;
        List<CreditStore> availablesOffers=new List<CreditStore>();
        datas.orden.Clear();
        for (int i=0; i<ofertas.Length; i++)
        {
            if (ofertas[i].isAvailable)
            {
                availablesOffers.Add(ofertas[i].creditStore);
            }

        }
        // Draw-and-remove shuffle; max is fixed at the start, so each available offer is moved
        // exactly once. Example: [A,B,C] drawing index 1, then 0, then 0 gives [B,A,C].
        for (int i = 0, max = availablesOffers.Count; i < max; i++)
        {
            int random = Random.Range(0, availablesOffers.Count);
            datas.orden.Add(availablesOffers[random]);
            availablesOffers.RemoveAt(random);
        }
     
        Save();

	}
 
    void Save()
    {
        ManagerPlayerPrefs.instance.SetString(playerPrefsKey, JsonUtility.ToJson(datas));
    }

    void Load()
    {
        string json =ManagerPlayerPrefs.instance.GetString(playerPrefsKey, string.Empty);

        if (json != string.Empty && json != "{}")
        {
            // Saved values are copied one field at a time; lastPackBuy is not copied, so it keeps
            // the value already in datas.
            _ManagerOfferData savedData = new _ManagerOfferData();
            try
            {
               
                JsonUtility.FromJsonOverwrite(json, savedData);
                datas.timeToNext = savedData.timeToNext;
                datas.currentOffert = savedData.currentOffert;
                datas.currentPos = savedData.currentPos;
                datas.orden = savedData.orden;
            }
            catch (System.InvalidCastException castException)
            {
                Logger.LogWarning("ManagerOffer","Elemento mal parseado en Load: "+castException.Message);
                LoadDefault();
            }
        }
        else
        {
            LoadDefault();
        }

    }

    /// <summary>
    /// Runs when the store is initialized, because availability depends on billing items; it
    /// announces the current offer if available and otherwise advances.
    /// </summary>
    void LoadFirstOffer()
    {
        if (datas.currentOffert.isAvailable)
        {
            if (OnOfferChange != null) OnOfferChange(datas.currentOffert);
        }
        else
        {
            MoveNext();
        }
    }

    void LoadDefault()
    {
        // Starts with the starter offer at position -1, followed by the configured packs in their
        // declared order, not shuffled.
        datas = new _ManagerOfferData();
        datas.currentOffert = ofertaInicial;
        datas.timeToNext = datas.currentOffert.time;

        datas.orden.Clear();
        for (int i = 0; i < ofertas.Length; i++)
        {
            datas.orden.Add(ofertas[i].creditStore);
        }
        datas.currentPos = -1;
    }

    public Offer GetOfferById(string id)
	{

        Offer toReturn = null;
        // The starter offer is checked first, then the configured offers; returns null when the id
        // matches neither.
        if (ofertaInicial.creditStore == ManagerBilling.GetCreditTypeByPackId(id))
        {
            toReturn = ofertaInicial;
        }
        else
        {
            toReturn = System.Array.Find(ofertas, x => x.creditStore== ManagerBilling.GetCreditTypeByPackId(id));
        }
        return toReturn;
	}
	#endregion
}
