/*
 * Tracks when the roulette becomes available and the prize won but not yet claimed. A
 * ChronometerItemsController, rebuilt on every Load, counts the time, and AddTime advances it and
 * raises OnRouletteAvaliable when it reports availability. The unclaimed prize is stored as JSON
 * in ManagerPlayerPrefs. On the first UI root enable that lands on the main menu, the panel opens
 * after a short delay if the roulette is available. LaunchRoulette and CloseRoulette create, reuse
 * or destroy the single panel instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

public class ManagerRoulette : Singleton<ManagerRoulette>, ITimeable{

	/// <summary>
	/// Delay before the first roulette, in minutes; Load multiplies it by 60, e.g. 5 gives 300.
	/// </summary>
	public int minutesFirstTime;
	public ChronometerItemsController chronoController;
	public RoulettePrize prizeNotClaimed;

	[Header("PANEL RULETA A INSTANCIAR")]
	public GameObject pnRoulette;
	private GameObject pnRouletteDummy;

	[HideInInspector]
	public bool isPlayerProgressOpened; 
	[HideInInspector]
	public bool closingPlayerProgress; 

	public delegate void RouletteAvaliableCallBack();
	public static event RouletteAvaliableCallBack OnRouletteAvaliable;

    /// <summary>
    /// Prefix for stored keys; the prize is saved under this prefix plus "_PRIZE_NOT_CLAIMED".
    /// </summary>
    private string KEY_PLAYER_PREFS{
        get {return Application.bundleIdentifier + "_ManagerRoulette";}
    }

    public bool isRouletteAvailable{
		get { return chronoController.data.isAvailable;}
	}

	void OnEnable(){
		// Load runs both from Start and on each AutoLoad signal, and each run replaces
		// chronoController with a new instance.
		AutoLoad.OnAutoLoadSignal += Load;
		ManagerPlayerPrefs.OnStopSave += OnStopSave;
		UIRootController.OnUIRootEnable += OnFinishedLoading;
    }

    private void OnDisable() {
		AutoLoad.OnAutoLoadSignal -= Load;
		ManagerPlayerPrefs.OnStopSave -= OnStopSave;
		UIRootController.OnUIRootEnable -= OnFinishedLoading;
    }

	void Start(){
		Load();
	}

	void Save(){
		ManagerPlayerPrefs.instance.SetString(KEY_PLAYER_PREFS + "_PRIZE_NOT_CLAIMED", JsonUtility.ToJson(prizeNotClaimed));
	}

	private void OnStopSave(bool mustStopToSave){
		chronoController.StopSave(mustStopToSave);
	}

	private void Load() {
		this.chronoController = new ChronometerItemsController(KEY_PLAYER_PREFS, EconomyManager.instance.rouletteDAO.GetTimeBetweenItems(), this.minutesFirstTime * 60);
		this.chronoController.Load(false);
		string prizeString = ManagerPlayerPrefs.instance.GetString(KEY_PLAYER_PREFS + "_PRIZE_NOT_CLAIMED");

		// Empty and "{}" strings both mean there is no pending prize.
		if (prizeString != string.Empty && prizeString != "{}") {
			try {
				// This overwrites the inspector-assigned instance in place, or creates a new one if an
				// earlier Load cleared it.
				if (prizeNotClaimed == null) {
					prizeNotClaimed = JsonUtility.FromJson<RoulettePrize>(prizeString);
				} else {
					JsonUtility.FromJsonOverwrite(prizeString, prizeNotClaimed);
				}
			} catch (System.InvalidCastException e) {
				Wizcorp.Utils.Logger.Logger.LogWarning("PrizeNotClaimed Roulette","Elemento mal parseado en Load: " + e.Message);
				prizeNotClaimed = null;
			}
		} else {
			prizeNotClaimed = null;
		}
	}

	public void SetPrizeWinned(RoulettePrize prizeNotClaimed){
		this.prizeNotClaimed = prizeNotClaimed;
		Save();
	}

	public void AddTime(double timeAmount){
		// The event fires only when AddTime reports that the roulette became available and a
		// listener exists; the notification countdown is refreshed on every call.
		if (chronoController.AddTime(timeAmount) && OnRouletteAvaliable != null) {
			OnRouletteAvaliable ();
		}
		LocalNotificationsManager.instance.notificacionRoulette.timeLeft = (float)chronoController.data.timeLeft;
	}

	public void TakeRoulette(){
		chronoController.Reload();
	}

    /// <summary>
    /// Set after the first delayed check, so the automatic popup happens at most once per instance,
    /// even if the roulette was not available at that point.
    /// </summary>
    private bool isFirsGameOpened;
    private MainScene mainScene;

    private void OnFinishedLoading(){
        mainScene = ManagerScenes.instance.GetCurrentMainScene();

        if (!isFirsGameOpened) {
            switch(mainScene){
                case MainScene.MAIN_MENU:
                    StartCoroutine(ShowRouletteCoroutine());
                break;
                default:
                    StopCoroutine(ShowRouletteCoroutine());
                break;
            }
        }

    }

    IEnumerator ShowRouletteCoroutine(){
        // The check runs 0.25 s later and uses the mainScene value from the most recent
        // OnFinishedLoading call.
        yield return new WaitForSeconds(0.25f);
        if (!isFirsGameOpened
            && (chronoController.data.isAvailable && mainScene == MainScene.MAIN_MENU)) {
            LaunchRoulette();
        }
        isFirsGameOpened = true;
    }

	/// <summary>
	/// The first call instantiates the prefab under the current UI root, and later calls reactivate
	/// that instance. Once CloseRoulette has destroyed it, the reference compares equal to null, so
	/// the next call instantiates a fresh panel.
	/// </summary>
	public void LaunchRoulette(){
		if (pnRouletteDummy == null) {
			pnRouletteDummy = NGUITools.AddChild (UIRootController.currentUIRoot, pnRoulette);
		} else {
			pnRouletteDummy.gameObject.SetActive (true);
		}
	}

	public void CloseRoulette(){
		if (pnRouletteDummy != null) {
			Destroy (pnRouletteDummy);
		}
	}

}
