/*
 * Keeps two keyed chronometers for ads: one gates when an interstitial may be shown, the other is
 * a cooldown that resets video rewards when it fires. Both are rebuilt from current ad settings on
 * Start and on each auto-load signal, advanced together by AddTime, and passed the prefs manager's
 * stop-save flag. LoadAdsPreview picks an interstitial type by weight and restarts the gate, and a
 * reward interstitial becoming available restarts the cooldown.
 */
using UnityEngine;

public class ManagerAdsChronometer : Singleton<ManagerAdsChronometer>,ITimeable {

	[SerializeField] ChronometerItemsController chrono;
    public ChronometerItemsController chronoTimeBetweenRewardVideo;

    public int countHeizapAds
    {
        get
        {
            return Singleton<AdsPlayerManager>.instance.percentageHeizap;
        }
    }
    public int countPurchaseAds
    {
        get
        {
            return Singleton<AdsPlayerManager>.instance.percentagePurchase;
        }
    }

    #region Delegates & Events
    /// <summary>
    /// Events for Auto Load of Singleton
    /// </summary>
    void OnEnable() {
		AutoLoad.OnAutoLoadSignal += Load;
		ManagerPlayerPrefs.OnStopSave += OnStopSave;
        ManagerAds.OnAdsRewardAvailable += OnAdsRewardAvailable;
    }
    void OnDisable() {
		AutoLoad.OnAutoLoadSignal -= Load;
		ManagerPlayerPrefs.OnStopSave -= OnStopSave;
        ManagerAds.OnAdsRewardAvailable -= OnAdsRewardAvailable;
    }
	void Start(){
        Load();
	}
    #endregion

    public void LoadAdsPreview()
    {
        // While the gate is not available, nothing is shown and the gate is not restarted.
        if (chrono.data.isAvailable == false) { return; }

        float[] porcentages;
        //El orden de los "if" equivalen al tipo de ad que se mustra
        porcentages = new float[] { countHeizapAds, countPurchaseAds };

        int randomResult2 = VelriTro.RandomByFrecuency(porcentages);


        if (randomResult2 == 0)
        {
            Singleton<ManagerAds>.instance.ShowAdVideo(ADS_TYPE_CONTROLLER.INTERSTICIAL_HEYZAP);
        }
        else
        {
            Singleton<ManagerAds>.instance.ShowAdVideo(ADS_TYPE_CONTROLLER.INTERSTICIAL_PURCHASE);
        }
        chrono.Reload();
    }

    public void AddTime(double timeAmount)
    {
        chrono.AddTime(timeAmount);
        // Video rewards reset only on calls where the cooldown's AddTime returns true.
        if(chronoTimeBetweenRewardVideo.AddTime(timeAmount))
        {
            Singleton<ManagerAds>.instance.ResetVideoRewards();
        }
    }

    #region KEY VARIABLE

    string KEY_PLAYER_PRFS
    {
        get{
            return Application.bundleIdentifier + "_ManagerAdsChronometer_key";
        }
    }

    #endregion
    #region CALLBACK
    void OnStopSave(bool mustStopToSave)
    {
        chrono.StopSave(mustStopToSave);
        chronoTimeBetweenRewardVideo.StopSave(mustStopToSave);
    }
    #endregion

	#region IO
	void Load(){
		chrono = new ChronometerItemsController(
									KEY_PLAYER_PRFS,
                                    Singleton<AdsPlayerManager>.instance.secondsBetweenAds,
                                    Singleton<EconomyManager>.instance.adsDAO.GetTimeFirstIntersticial());
		chrono.Load(false);

        // Uses a suffixed key so it is stored apart from the gate, and passes 0 where the gate
        // passes the first-interstitial time.
        chronoTimeBetweenRewardVideo = new ChronometerItemsController(
                               KEY_PLAYER_PRFS + "_TIME_BETWEEN_REWARD",
                               Singleton<EconomyManager>.instance.adsDAO.VideoRewardCoolDown(),
                               0f);
        chronoTimeBetweenRewardVideo.Load(false);
    }
    #endregion
    void OnAdsRewardAvailable()
    {
        // Only the reward interstitial restarts the cooldown; other ad types leave it running.
        if (Singleton<ManagerAds>.instance.currentsAdsView == (int)ADS_TYPE_CONTROLLER.INTERSTICIAL_REWARD)
        {
            chronoTimeBetweenRewardVideo.Reload();
        }
    }
}
