/*
 * Keeps a per-car trunk that fills with picked items and counts down a wait time after each claim.
 * Load(CarInfo) must be called before anything else, because the save key, the trunk definition
 * and the lock check all go through the car. Start registers this object with ManagerTime as an
 * ITimeable, and AddTime takes seconds. timeLeft and amount live in a serializable record saved as
 * JSON in ManagerPlayerPrefs. PickItem fills up to trunk.size and signals when full. Claim empties
 * the trunk, restarts the countdown and gives the price. CarProgressController's static level-up
 * event refreshes the trunk definition.
 */
using System;
using UnityEngine;

[System.Serializable]
public class _CarTrunkChronometer
{
    public float timeLeft;
    public int amount;
}

public class CarTrunkChronometer : MonoBehaviour, ITimeable
{
    public delegate void CarTrunkAvailableCallBack ( CarInfo carInfo );
    public delegate void CarTrunkFullCallBack ( );
    public delegate void OnCarTrunkClaimCallBack ();

    public static CarTrunkAvailableCallBack OnCarTrunkAvailable;
    public static CarTrunkFullCallBack OnCarTrunkFull;
    public static OnCarTrunkClaimCallBack OnCarTrunkClaim;

    #region Atributos
    CarInfo carInfo;
    public CarTrunk trunk;

    [SerializeField]
    private _CarTrunkChronometer data;


    private string KEY_PLAYER_PREFS
    {
        get
        {
            return Application.bundleIdentifier + "_CarTrunkChronometer_" + carInfo.ID;
        }
    }

    public float timeLeft
    {
        get { return data.timeLeft; }
    }

    public int amount
    {
        get { return data.amount; }
    }
    #endregion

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

    #region Métodos
    void OnEnable ( )
    {
        CarProgressController.OnCarProgressLevelUp += OnCarProgressIncrease;
    }

    void OnDisable ( )
    {
        CarProgressController.OnCarProgressLevelUp -= OnCarProgressIncrease;
    }

    void Start ( )
    {
        Singleton<ManagerTime>.instance.AddToTimeableList ( this );
    }

    /// <summary>
    /// Guarda la información del controlador en el dispositivo.
    /// </summary>
    public void Save ()
    {
        Singleton<ManagerPlayerPrefs>.instance.SetString ( KEY_PLAYER_PREFS, JsonUtility.ToJson ( data ) );
    }

    void Load ()
    {
        trunk = Singleton<EconomyManager>.instance.carDAO.GetTrunkByCar ( carInfo );
        // A fresh record is created before reading, so a missing save or a caught parse error
        // falls back to zeros through LoadDefault.
        data = new _CarTrunkChronometer();

        string jsonData = Singleton<ManagerPlayerPrefs>.instance.GetString ( KEY_PLAYER_PREFS, String.Empty );

        // Unlike CarProgressController, a stored empty JSON object is parsed here and leaves both
        // fields at 0.
        if ( jsonData != string.Empty )
        {
            try
            {
                _CarTrunkChronometer _data = new _CarTrunkChronometer ( );
                JsonUtility.FromJsonOverwrite ( jsonData, _data );
                data.timeLeft = _data.timeLeft;
                data.amount = _data.amount;
            }
            catch ( System.InvalidCastException e )
            {
                Logger.LogWarning ( "CarTrunkController", "Elemento mal parseado en Load: " + e.Message );
                LoadDefault ( );
            }
        }
        else
        {
            LoadDefault ( );
        }

    }

    private void LoadDefault()
    {
        data.timeLeft = 0f;
        data.amount = 0;
    }

    /// <summary>
    /// Acepta segundos.
    /// </summary>
    /// <param name="timeAmount">Cantidad.</param>
    public void AddTime(double timeAmount)
    {
        // Locked cars neither count down nor save.
        if ( !carInfo.IsUnlock ( ) )
        {
            return;
        }

        // The countdown runs only while positive. The call that takes it to 0 or below raises
        // OnCarTrunkAvailable once, and the next call clamps it to 0. With 5 s left, AddTime(8)
        // leaves -3 and fires the event.
        if ( timeLeft > 0 )
        {
            data.timeLeft -= (float)timeAmount;

            if ( timeLeft <= 0f )
            {
                if (OnCarTrunkAvailable != null)
                {
                    OnCarTrunkAvailable ( carInfo );
                }
            }
        }
        else
        {
            data.timeLeft = 0f;
        }

        // Saved on every call that gets past the lock check, even when nothing changed.
        Save();
    }

    /// <summary>
    /// Incrementa la cantidad de items en el almacén hasta de tamaño máximo.
    /// </summary>
    /// <param name="amountPicked">Cantidad.</param>
    public void PickItem(int amountPicked)
    {
        // The amount is clamped to trunk.size: with size 10, amount 8 and 5 picked, it becomes 10.
        if ( amount + amountPicked > trunk.size )
        {
            data.amount = trunk.size;
        }
        else
        {
            data.amount += amountPicked;
        }

        // The full-trunk notifications fire on every pick while the trunk is at capacity. The new
        // amount is not saved here; it persists with the next Save.
        if ( !CanPick ( ) )
        {
            if ( OnCarTrunkFull != null )
            {
                OnCarTrunkFull ( );
            }

            Singleton<ManagerCarInfo>.instance.AdvertCarTrunkReadyToClaim();
        }
    }

    /// <summary>
    /// Si el almacén no está lleno, devuelve true;
    /// </summary>
    public bool CanPick()
    {
        return amount < trunk.size;
    }

    /// <summary>
    /// Reclamar el premio.
    /// </summary>
    public void Claim ( Price price )
    {
        // The amount and the countdown are reset and saved before the reward is given.
        data.amount = 0;
        data.timeLeft = trunk.time;
        Save ();
        Singleton<ManagerBilling>.instance.Give ( price );
        Singleton<ManagerCarInfo>.instance.AdvertCarTrunkReadyToClaim();
    }

    /// <summary>
    /// Si el almacén está lleno, devuelve true;
    /// </summary>
    public bool IsFull()
    {
        return amount == trunk.size;
    }

    public CarTrunk GetNextLevelTrunk()
    {
        // At the maximum level the current trunk is returned as the next one.
        if ( carInfo.carProgress.isHighLevel() )
        {
            return trunk;
        }

        return Singleton<EconomyManager>.instance.carDAO.GetTrunkByCar ( carInfo, carInfo.carProgress.level + 1 );
    }

    public CarTrunk GetHighLevelTrunk ( )
    {
        return Singleton<EconomyManager>.instance.carDAO.GetTrunkByCar ( carInfo, carInfo.carProgress.GetHighLevel() );
    }

    public float GetLevelFill ( )
    {
        return CalculateFillPercentage ( GetTrunkPercentage ( carInfo.carProgress.level ) );
    }

    public float GetNextLevelFill ( )
    {
        if ( carInfo.carProgress.isHighLevel ( ) )
        {
            return GetHighLevelFill ( );
        }

        return CalculateFillPercentage ( GetTrunkPercentage ( carInfo.carProgress.level + 1 ) );
    }
    public float GetHighLevelFill ( )
    {
        return CalculateFillPercentage ( GetTrunkPercentage ( carInfo.carProgress.GetHighLevel() ) );
    }

    /// <summary>
    /// Each level's share of 100 times the level: top level 5 and level 2 give 20 * 2 = 40.
    /// </summary>
    float GetTrunkPercentage ( int level )
    {
        float max = 100f / carInfo.carProgress.GetHighLevel ( );
        return max * level;
    }

    int CalculateFillPercentage ( float PercentageValue )
    {
        // Maps the percentage back onto 0..top level and rounds: 40 with top level 5 gives Lerp(0,
        // 5, 0.4) = 2.
        int value = Mathf.RoundToInt ( Mathf.Lerp ( 0, carInfo.carProgress.GetHighLevel ( ), PercentageValue / 100f ) );
        return value;
    }

    void OnCarProgressIncrease ( CarInfo carInfo )
    {
        // The event is static and fires for every car, so only a matching ID reloads the trunk
        // definition.
        if ( this.carInfo.ID == carInfo.ID )
        {
            trunk = Singleton<EconomyManager>.instance.carDAO.GetTrunkByCar ( this.carInfo );
        }
    }
    #endregion
}
