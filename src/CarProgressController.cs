/*
 * Tracks one car's upgrade level and the price data for that level. Load(CarInfo) must be called
 * first: it picks the car (the first car when null) and reads the saved level as JSON from
 * ManagerPlayerPrefs, under a key made of the bundle identifier and the car ID. It then asks the
 * EconomyManager car DAO for the level limit and the progress entries. IncreaseLevel advances the
 * level, reloads those entries, saves, raises the static OnCarProgressLevelUp event and reports
 * the upgrade to analytics. CanUpgrade checks the current progress prices against ManagerBilling
 * balances.
 */
using UnityEngine;

public class CarProgressController : MonoBehaviour {
    public delegate void CarProgressLevelUpCallBack ( CarInfo carInfo );
    public static CarProgressLevelUpCallBack OnCarProgressLevelUp;

    CarInfo carInfo;
    public int level = 1;
    public int levelMax = 1;
    public CarProgress progress;
    public CarProgress progressNextLevel;

    private string PLAYER_PREFS_KEY 
    {
        get
        {
            return Application.bundleIdentifier + "_CarProgressController_" + carInfo.ID;
        }
    }

    public void Load ( CarInfo carInfo )
    {
        if ( carInfo == null )
        {
            this.carInfo = Singleton<ManagerCarInfo>.instance.cars[0];
        }
        else
        {
            this.carInfo = carInfo;
        }
        Load();
    }

    private void Load ()
    {
        string jsonData = Singleton<ManagerPlayerPrefs>.instance.GetString ( PLAYER_PREFS_KEY, string.Empty );
        // An empty string and an empty JSON object both mean no saved progress, so the car starts
        // at level 1.
        if ( jsonData != string.Empty && jsonData != "{}" )
        {
            CarProgressData carProgressData = new CarProgressData ( );
            JsonUtility.FromJsonOverwrite ( jsonData, carProgressData );
            try
            {
                level = carProgressData.level;
            }
            catch ( System.InvalidCastException e )
            {
                Logger.LogWarning ( "CarProgressController", "Elemento mal parseado en Load: " + e.Message );
                level = 1;
            }
        }
        else 
        {
            level = 1;
        }
        // The limit and progress entries are always reloaded from the DAO; only the level itself
        // is stored.
        levelMax = Singleton<EconomyManager>.instance.carDAO.GetProgressLimitLevel ( carInfo );
        progress = Singleton<EconomyManager>.instance.carDAO.GetProgressByCarAnLevel ( carInfo, level );
        progressNextLevel = LoadNextLevel ( );
    }

    /// <summary>
    /// Guarda la información del controlador en el dispositivo.
    /// </summary>
    public void Save ()
    {
        CarProgressData carProgressData = new CarProgressData ( ) { level = this.level };
        Singleton<ManagerPlayerPrefs>.instance.SetString ( PLAYER_PREFS_KEY, JsonUtility.ToJson ( carProgressData ) );
    }

    /// <summary>
    /// Devuelve el progreso del nivel siguiente.
    /// </summary>
    public CarProgress GetNextLevel()
    {
        return progressNextLevel;
    }

    /// <summary>
    /// Carga el siguiente nivel del coche si el nivel no está al máximo.
    /// </summary>
    private CarProgress LoadNextLevel ()
    {
        if ( isHighLevel() )
        {
            return null;
        }
        else
        {
            return Singleton<EconomyManager>.instance.carDAO.GetProgressByCarAnLevel ( carInfo, level );
        }
    }
    public void IncreaseLevel ()
    {
        // The prices are copied before the level changes, so the analytics call below reports what
        // this upgrade cost rather than the next one.
        CarProgress original = new CarProgress ( level, progress.prices );
        level++;
        progress = Singleton<EconomyManager>.instance.carDAO.GetProgressByCarAnLevel ( carInfo, level );
        progressNextLevel = LoadNextLevel ( );
        Save ();

        // The event is raised after Save, so listeners such as CarTrunkChronometer run once the
        // new level is already stored.
        if ( OnCarProgressLevelUp != null )
        {
            OnCarProgressLevelUp ( carInfo );
        }

        Price hcPricie = System.Array.Find ( original.prices, x => x.currency == CurrencyType.HARD_CURRENCY );
        Price scPricie = System.Array.Find ( original.prices, x => x.currency != CurrencyType.HARD_CURRENCY );

        // A missing currency is reported as 0. The soft amount is the first non-hard price in the
        // array.
        Singleton<ManagerAnalitycs>.instance.UpgradeCar ( carInfo.ID, level, hcPricie == null ? 0 : hcPricie.amount, scPricie == null ? 0 : scPricie.amount );
    }

    /// <summary>
    /// ¿El coche está a máximo nivel?
    /// </summary>
    public bool isHighLevel ()
    {
        return levelMax == level;
    }
    public int GetHighLevel ()
    {
        return levelMax;
    }
    /// <summary>
    /// ¿Puede incrementar de nivel con los precios del progreso actual?
    /// </summary>
    public bool CanUpgrade ()
    {
        if ( !carInfo.IsUnlock ( ) || isHighLevel ( ) )
        {
            return false;
        }

        Price[] prices = progress.prices;

        Price softPricie = System.Array.Find ( prices, x => x.currency != CurrencyType.HARD_CURRENCY );
        Price hardPricie = System.Array.Find ( prices, x => x.currency == CurrencyType.HARD_CURRENCY );

        bool softProgress = false, hardProgress = false;

        // A currency with no price counts as affordable. A soft price of 500 against a balance of
        // 400 makes the whole check fail.
        if ( softPricie == null || ( softPricie != null && softPricie.amount <= Singleton<ManagerBilling>.instance.GetBalance ( softPricie.currency ) ) )
        {
            softProgress = true;
        }
        if ( hardPricie == null || ( hardPricie != null && hardPricie.amount <= Singleton<ManagerBilling>.instance.GetBalance ( hardPricie.currency ) ) )
        {
            hardProgress = true;
        }

        return ( softProgress && hardProgress );
    }
}
