/*
 * Keeps the one bundle currently offered and saves it as JSON in player prefs, together with a
 * starter flag. Load fills the catalogue from the economy DAO and restores the saved state, or
 * falls back to the starter bundle. ReloadBunde clears the offer. ActiveBundle picks a new bundle
 * that matches the selected car discount offers, so those offers must be chosen first. Listeners
 * are told through OnBundleChange and OnBundleReload.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Serialized whole by Save; isStarterPack also controls whether the starter-left notification is
/// shown.
/// </summary>
[System.Serializable]
public class ManagerBundleData
{
    public bool isStarterPack;
    public Bundle currentBundle;
}

public class ManagerBundle : Singleton<ManagerBundle>
{
    string TAG = "ManagerBundle";
    #region CONFIGURATION
    public List<Bundle> availablesBundles = new List<Bundle>();

    #endregion
    #region PUBLIC PROPIERTIES

    private string KEY_PLAYER_PREFS { get { return Application.bundleIdentifier + "_ManagerBundle"; } }

    public ManagerBundleData data = new ManagerBundleData();

    #endregion
    #region CALLBACKS
    public delegate void BundleChangeCallBack(Bundle bundle);
    public static event BundleChangeCallBack OnBundleChange;
    public delegate void BundleReloadCallBack();
    public static event BundleReloadCallBack OnBundleReload;
    public bool isBundleAvailable
    {
        get { return currentBundle != null; }
    }
    /// <summary>
    /// A stored bundle with a null or empty id reads as no bundle, so cleared state and restored
    /// empty objects both return null; isBundleAvailable relies on this.
    /// </summary>
    public Bundle currentBundle
    {
        get
        {
            return data.currentBundle == null || data.currentBundle.id == null || data.currentBundle.id.Length <= 0 ? null : data.currentBundle;
        }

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
        Load();
    }


    #endregion
    #region STORAGE

    public void Save()
    {
        ManagerPlayerPrefs.instance.SetString(KEY_PLAYER_PREFS, JsonUtility.ToJson(data));
    }

    void Load()
    {
        string json = ManagerPlayerPrefs.instance.GetString(KEY_PLAYER_PREFS, string.Empty);
        availablesBundles = EconomyManager.instance.bundleDAO.GetBundles();
        // An empty string or an empty JSON object counts as no saved state and leads to the
        // starter defaults.
        if (json != string.Empty && json != "{}")
        {
            try
            {
                // Overwrites the existing data instance in place, so fields missing from the JSON
                // keep their current values.
                JsonUtility.FromJsonOverwrite(json, data);
                LocalNotificationsManager.instance.notificacionBundlesStarterLeft.mustShow = data.isStarterPack;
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
        // Sets up the starter bundle, marks it as starter and notifies listeners; unlike
        // ActiveBundle, it does not save.
        data.currentBundle = EconomyManager.instance.bundleDAO.GetStarterBundle();
        data.isStarterPack = true;
        LocalNotificationsManager.instance.notificacionBundlesStarterLeft.mustShow = data.isStarterPack;
        if (OnBundleChange != null)OnBundleChange(currentBundle);
    }
    public void ReloadBunde()
    {
        // Clearing to null makes currentBundle null and isBundleAvailable false until ActiveBundle
        // runs again; the cleared state is saved.
        data.currentBundle = null;
        Save();
        if (OnBundleReload != null) OnBundleReload();

    }
    #endregion
    #region SERVICES
    public void GiveCurrentBundle()
    {
        if (currentBundle != null)
        {
            currentBundle.Give();
        }
        // Runs even when no bundle was active, so every give leaves the offer cleared.
        ReloadBunde();
    }
    public void ActiveBundle()
    {
        data.isStarterPack = false;
        LocalNotificationsManager.instance.notificacionBundlesStarterLeft.mustShow = data.isStarterPack;
        // Order of choice: first a non-hard-currency car offer, which matches bundles whose
        // blueprint currency equals that offer's currency. Next a hard-currency offer, which
        // matches bundles whose blueprint currency as an int equals the car id. Then bundles for
        // upgradable cars, and last any bundle. Example: with only a HARD_CURRENCY offer for car
        // 3, the candidates are bundles whose (int)bluprintsCurrency is 3.
        CarDiscountOffer offerBP = System.Array.Find(Singleton<ManagerCarDiscountOffer>.instance.dataManager.carOfferSelected.ToArray(), x => x.currency != CurrencyType.HARD_CURRENCY);
        if (offerBP != null)
        {////ENCONTRADO OFERTA TIPO BP, BUSCAMOS BUNDLE CON BP DE ESTE COCHE
            Logger.Log(TAG, "Se han encontrado ofertas de tipo BP");
            Bundle[] founded = System.Array.FindAll(availablesBundles.ToArray(), x => x.bluprintsCurrency == offerBP.currency);
            // Random index into the matches; with no match, any bundle of the catalogue is used.
            if (founded.Length == 0) founded = availablesBundles.ToArray();
            data.currentBundle = founded[VelriTro.Range(0, founded.Length)];
        }
        else
        {
            Logger.Log(TAG, "No se han encontrado ofertas de tipo BP");
            CarDiscountOffer offeHC = System.Array.Find(Singleton<ManagerCarDiscountOffer>.instance.dataManager.carOfferSelected.ToArray(), x => x.currency == CurrencyType.HARD_CURRENCY);
            if (offeHC != null) { //ENCONTRADO OFERTA TIPO HC, BUSCAMOS BUNDLE CON BP DE ESTE COCHE
                Bundle[] founded = System.Array.FindAll(availablesBundles.ToArray(), x => (int)x.bluprintsCurrency == offeHC.carID);
                if (founded.Length == 0) founded = availablesBundles.ToArray();
                data.currentBundle = founded[VelriTro.Range(0, founded.Length)];
            }
            else
            { ///NO ENCONTRADO NADA, VEMOS SI HAY COCHES MEJORABLES
                Logger.Log(TAG, "No se han encontrado ofertas de tipo HC");
                CarInfo[] founded = Singleton<ManagerCarInfo>.instance.GetCarsHighLevel(false);
				if (founded.Length > 0)
                {
                    Logger.Log(TAG, "Hay coches que aún no estan al maximo");
					List<Bundle> bundles = new List<Bundle>();
					for (int i = 0, max = founded.Length; i < max; i++)
					{
						CarInfo carInfo = founded [i];
						Bundle[] bundle = System.Array.FindAll(availablesBundles.ToArray(), x => (int)x.bluprintsCurrency == carInfo.ID);
						if (bundle.Length > 0)
						{
							bundles.AddRange(bundle);
						}
					}
					// Upgradable cars with no matching bundle leave this list empty, and then any
					// bundle of the catalogue is used.
					if (bundles.Count == 0) bundles.AddRange(availablesBundles);
					data.currentBundle = bundles[VelriTro.Range(0, bundles.Count)];
                }
                else
                {
                    // With no upgradable car found, every catalogue bundle is a candidate.
                    data.currentBundle = availablesBundles[VelriTro.Range(0, availablesBundles.Count)];
                    Logger.Log(TAG, "Todos los coches estan al maximo");
                }
            }
        }

        // The choice is saved, then OnBundleChange receives the bundle as filtered by
        // currentBundle.
        Save();
        if (OnBundleChange != null)OnBundleChange(currentBundle);
    }
    /// <summary>
    /// Returns true for any id that is not in availablesBundles and false for ids found there.
    /// </summary>
    public bool IsBundleStarter(string id)
    {
        return System.Array.Find(availablesBundles.ToArray(), x => x.id == id) == null ? true : false;
    }
    #endregion
}
