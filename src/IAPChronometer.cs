/*
 * Drives two linked countdowns for bundle and car offers: an active timer and a waiting timer,
 * which Load rebuilds from economy data under separate player-prefs keys. AddTime feeds the
 * elapsed time to both timers. When chronoController.AddTime returns true, the waiting timer
 * restarts and the current bundle and car offers are cleared. When the waiting timer returns true,
 * the active timer restarts and new offers are chosen. After every tick, the remaining times are
 * copied into three local notifications. Load runs on Start and on the auto-load signal, and save
 * pausing is passed on to both timers.
 */
using UnityEngine;

public class IAPChronometer : Singleton<IAPChronometer>, ITimeable
{
    [SerializeField]
    public ChronometerItemsController chronoController;
    [SerializeField]
    public ChronometerItemsController chronoControllerWaiting;
    #region MANAGERPROPIERTIES

    private string KEY_PLAYER_PREFS { get { return Application.bundleIdentifier + "_IAPChronometer"; } }





    #endregion
	#region INIT
	void OnEnable()
	{
		AutoLoad.OnAutoLoadSignal += Load;
        ManagerPlayerPrefs.OnStopSave += OnStopSave;
      	}

	void OnDisable()
	{
		AutoLoad.OnAutoLoadSignal -= Load;  
        ManagerPlayerPrefs.OnStopSave -= OnStopSave;
	}

	void Start()
	{
		Load ();
	}



	#endregion

    #region CHRONOMETERTIMERS

    public void AddTime(double timeAmount)
    {
        if (chronoController.AddTime(timeAmount))
        {
            chronoControllerWaiting.Reload();
            ManagerBundle.instance.ReloadBunde();
            ManagerCarDiscountOffer.instance.ReloadCarOffers();
        }
        // When the wait ends, the active timer restarts and new car offers are chosen, then the
        // bundle that matches them (ActiveBundle reads the car offers).
        if (chronoControllerWaiting.AddTime(timeAmount))
        {
            chronoController.Reload();
            ManagerCarDiscountOffer.instance.ActiveCarOffers();
            ManagerBundle.instance.ActiveBundle();
        }

        LocalNotificationsManager.instance.notificacionBundlesStarterLeft.timeLeft = chronoController.data.timeLeft;
        LocalNotificationsManager.instance.notificacionBundlesNewBundleAvailable.timeLeft = chronoControllerWaiting.data.timeLeft;
        LocalNotificationsManager.instance.notificacionNewOfferAvailable.timeLeft = chronoControllerWaiting.data.timeLeft;

    }


    #endregion

    private void OnStopSave(bool mustStopToSave)
    {
        chronoController.StopSave(mustStopToSave);
        chronoControllerWaiting.StopSave(mustStopToSave);

    }

    void Load()
    {
        chronoController = new ChronometerItemsController(KEY_PLAYER_PREFS, EconomyManager.instance.bundleDAO.GetStarterBundleTimer());
        chronoController.Load();
        // The waiting timer takes its duration from GetRandomTime and is loaded with Load(true),
        // unlike the active timer.
        chronoControllerWaiting=new ChronometerItemsController(KEY_PLAYER_PREFS+"_WAITING",EconomyManager.instance.bundleOfferParamsDAO.GetRandomTime());
        chronoControllerWaiting.Load(true);
    }
}
