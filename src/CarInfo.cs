using UnityEngine;
using System;

/// <summary>
/// The saved state of a car: whether it has been unlocked.
/// </summary>
[System.Serializable]
public class _CarInfo
{
    public bool unlock;
}

/// <summary>
/// One car of the game: its prefabs, prices, unlock state and the controllers of its level,
/// trunk and colours, which it loads.
/// </summary>
public class CarInfo : MonoBehaviour
{
    public delegate void CarInfoUnlockedCallBack ( );
    public static event CarInfoUnlockedCallBack OnCarInfoUnlocked;

    public int ID;
    public int IR;
    [Header ( "Prefabs: showroom car and driven car" )]
    public GameObject dummyCar;
    public GameObject carPrefab;

    public CarProgressController carProgress;
    public CarTrunkChronometer carTrunkChronometer;
    public CarVisualConfiguration carVisualsConfiguration;

    [HideInInspector]
    public CarStatus currentCarStatus;

    _CarInfo data;

    private string PLAYER_PREFS_KEY
    {
        get { return Application.bundleIdentifier + "_CarInfo_" + ID; }
    }

    /// <summary>
    /// Unlock prices from the economy tables.
    /// </summary>
    public Price[] prices
    {
        get { return Singleton<EconomyManager>.instance.carDAO.GetPricesById ( ID ); }
    }

    /// <summary>
    /// The unlock prices with the offer price in place of each currency that has an active offer.
    /// </summary>
    public Price[] pricesInOffers
    {
        get
        {
            return Array.ConvertAll ( prices, x =>
            {
                CarDiscountOffer offer = Singleton<ManagerCarDiscountOffer>.instance.GetOfferByCurrencyType ( x.currency, ID );
                return offer != null ? new Price ( offer.offerPrize, x.currency ) : x;
            } );
        }
    }

    void OnEnable ( )
    {
        AutoLoad.OnAutoLoadSignal += Load;
    }

    void OnDisable ( )
    {
        AutoLoad.OnAutoLoadSignal -= Load;
    }

    void Start ( )
    {
        Load ( );
    }

    /// <summary>
    /// Progress first, because the trunk row depends on the level.
    /// </summary>
    public void Load ( )
    {
        LoadData ( );
        carProgress.Load ( this );
        carTrunkChronometer.Load ( this );
        carVisualsConfiguration.Load ( this );
    }

    void LoadData ( )
    {
        // Only the first car is unlocked when nothing was saved.
        data = new _CarInfo ( ) { unlock = ID == ManagerCarInfo.firstCar };
        string jsonData = Singleton<ManagerPlayerPrefs>.instance.GetString ( PLAYER_PREFS_KEY, string.Empty );
        if ( jsonData != string.Empty && jsonData != "{}" )
        {
            JsonUtility.FromJsonOverwrite ( jsonData, data );
        }
    }

    /// <summary>
    /// Saves the unlock state, the level and the trunk contents.
    /// </summary>
    public void Save ( )
    {
        Singleton<ManagerPlayerPrefs>.instance.SetString ( PLAYER_PREFS_KEY, JsonUtility.ToJson ( data ) );
        carProgress.Save ( );
        carTrunkChronometer.Save ( );
    }

    public bool IsUnlock ( )
    {
        if ( data == null ) LoadData ( );
        return data.unlock;
    }

    public void Unlock ( )
    {
        if ( data == null ) LoadData ( );
        data.unlock = true;
        Save ( );
        if ( OnCarInfoUnlocked != null )
        {
            OnCarInfoUnlocked ( );
        }
    }

    /// <summary>
    /// 0 at the first level, 100 at the top one.
    /// </summary>
    public float GetUpgradePercentage ( )
    {
        int levelMax = carProgress.GetHighLevel ( );
        return levelMax > 1 ? 100f * ( carProgress.level - 1 ) / ( levelMax - 1 ) : 100f;
    }
}
