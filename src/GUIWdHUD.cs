/*
 * Runs the in-game HUD: each LateUpdate draws the selected car's speed, gear and RPM gauge, and
 * events from GameNotificationManager raise top and bottom notifications. Each notification stays
 * up for three unscaled seconds and then asks the manager for the next one, so they play one after
 * another even while paused. The HUD also hides listed elements during challenges, toggles the
 * chrono and car-settings panels, and opens the map from the radar after pausing. Subscriptions
 * are made in OnEnable and removed in OnDisable, which also hides any notification left on screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using DarkTonic.MasterAudio;
using Raltatia.Waypoints;

public class GUIWdHUD : MonoBehaviour
{

    public UISprite spGearFill;
    public UILabel lbSpeed;
    public UILabel lbGear;
    public UILabel lbUnit;
    /// <summary>
    /// Count shown in the pause-button badge; the badge is hidden while it is 0.
    /// </summary>
    int countNotifications;

    [Header("TopNotification")]
    public UIWidget wdTopNotification;
    public UILabel lbTopNotification;

    [Header("BottomNotification")]
    public UIWidget wdBotNotification;
    public UILabel lbBotNotification;
    public UILabel lbBotProgress;
    public UILabel icBotNotification;

    public UIWidget wdBotCollectableReward;
    public UIWidget wdBotNotificationTierNotAvailable;
    public UISprite spCollectableTierNot;

    [Header("CarNotification")]
    public UIWidget wdPauseNotification;
    public UILabel lbPausenotificacion;

    [Header("CarSettings")]
    public UIWidget wdCarSettings;
    public UILabel icRing;
    public UILabel icCar;
    public UISprite spCarShadow;

    public UIWidget wdPauseButton;


    public GUIControllerGame guiControllerGame;

    [Header("Elementos para desactivar durante la prueba")]
    public GameObject[] offChallengeElements;

    [Header("Elementos para desactivar durante tutorial")]
    public RadarController radarController;

    public UIPanel cronos;
    /// <summary>
    /// State used by OpenCronos; it starts false, so the first call shows the panel.
    /// </summary>
    private bool flagcronos;

    void OnEnable()
    {
        UpdateUI();        
        GameNotificationManager.OnLaunchTopNotificationCallBack += LaunchTopNotiffication;
        GameNotificationManager.OnLaunchBottomNotification += LaunchBottomNotification;
        ManagerRoulette.OnRouletteAvaliable += UpdateUI;
        Scene2GameLogic.OnPause += OnPause;
        // Coroutines stop when the HUD is disabled, so a notification cut off there never calls
        // the next one; both channels are set playable again here.
        GameNotificationManager.canPlayTopNotif = true;
        GameNotificationManager.canPlayBottomNotif = true;
    }

    void OnDisable()
    {
        GameNotificationManager.OnLaunchTopNotificationCallBack -= LaunchTopNotiffication;
        GameNotificationManager.OnLaunchBottomNotification -= LaunchBottomNotification;
        ManagerRoulette.OnRouletteAvaliable -= UpdateUI;
        Scene2GameLogic.OnPause -= OnPause;

        ClearNotifications();
    }

    void LateUpdate()
    {
        // Lerp clamps its third argument to 0..1, so the gauge fills at most 0.6 of the sprite; an
        // RPM ratio of 0.5 gives a fill of 0.3.
        spGearFill.fillAmount = Mathf.Lerp(0, 0.6f, Singleton<ManagerCarLoader>.instance.selectedCarStatus.GetEngineRPMZeroOne());
        lbSpeed.text = Converter.MSToCurrentUnits( Singleton<ManagerCarLoader>.instance.selectedCarInfo.currentCarStatus.GetCurrentVelocity(), false);
        lbGear.text = Singleton<ManagerCarLoader>.instance.selectedCarInfo.currentCarStatus.GetGear();
    }

    public void OpenCronos()
    {        
        // Flips from its own flag, not from the panel's real state, so activating cronos elsewhere
        // puts the two out of step.
        NGUITools.SetActive(cronos.gameObject, !flagcronos);
        flagcronos = !flagcronos;
    }

    void OnPause(bool isPause)
    {
        UpdateUI();
    }

    void UpdateUI()
    {        
        lbUnit.text = Singleton<ManagerPlayerSettigns>.instance.units.ToString();
        lbPausenotificacion.text = countNotifications + string.Empty;
        // The badge shows only with a non-zero count and no challenge running.
        wdPauseNotification.gameObject.SetActive(countNotifications > 0 && !Scene2GameLogic.instance.onChallenge);
    }

    void LaunchTopNotiffication(String msg)
    {
        StartCoroutine(launchNotification(msg, wdTopNotification, lbTopNotification));
    }
    void LaunchBottomNotification(GameBottomNotificationItem notification)
    {
        // Unity does not start a coroutine on an inactive GameObject, so bottom notifications are
        // dropped while the HUD is hidden.
        if (gameObject.activeInHierarchy)
        { StartCoroutine(launchBotNotification(notification)); }
    }

    IEnumerator launchNotification(String msg, UIWidget wdNotification, UILabel labelNotification)
    {
        labelNotification.text = msg;
        wdNotification.gameObject.SetActive(true);
        // Unscaled time keeps the three seconds counting while the game is paused with timeScale
        // at 0.
        yield return CoroutineUtil.WaitForUnscaledSeconds(3);
        wdNotification.gameObject.SetActive(false);
        GameNotificationManager.LaunchNexTopNotification();
    }

    IEnumerator launchBotNotification(GameBottomNotificationItem notification)
    {
        // Collectable and ToolBox swap the icon and progress text for the reward widget; other
        // types keep whatever the widgets last showed.
        switch (notification.type)
        {
            case GameNotificationType.Colectionable:
                lbBotNotification.text = Localization.Get("ingame_message_tuto_collectibles_found");
                wdBotCollectableReward.gameObject.SetActive(true);
                wdBotCollectableReward.GetComponent<GUICollectedReward>().InitCollectable(notification.collectionableInfo);  
                icBotNotification.gameObject.SetActive(false);
                lbBotProgress.gameObject.SetActive(false);
                break;
            case GameNotificationType.ToolBox:
                lbBotNotification.text = Localization.Get("ingame_message_toolkit_summary");
                wdBotCollectableReward.gameObject.SetActive(true);
                wdBotCollectableReward.GetComponent<GUICollectedReward>().InitKitUpgrade();  
                icBotNotification.gameObject.SetActive(false);
                lbBotProgress.gameObject.SetActive(false);
                break;
        }
        wdBotNotification.gameObject.SetActive(true);
        yield return CoroutineUtil.WaitForUnscaledSeconds(3);
        wdBotNotification.gameObject.SetActive(false);
        GameNotificationManager.LaunchNextBottomNotification();
    }

    public void UpdateHUDChallenge(bool onChallenge)
    {

        foreach (GameObject go in offChallengeElements)
        {
            // Each listed element is hidden while onChallenge is true and shown again when it is
            // false.
            go.SetActive(!onChallenge);
        }

       
    }
  
    public void MapFromRadar()
    {
        // An already open map ends the call, so repeated taps do not pause and load it twice.
        if(Singleton<ManagerScenes>.instance.mapOpen)
            return;

      
        // The radar flags are set before Pause and LoadMap run, so both calls can read them.
        Singleton<ManagerScenes>.instance.mapFromRadar = true;
        Singleton<ManagerScenes>.instance.mapOpen = true;
        Scene2GameLogic.instance.mapFromRadar = true;
        Scene2GameLogic.instance.Pause();
        Singleton<ManagerScenes>.instance.LoadMap();
    }    

    void ClearNotifications()
    {
        if (wdTopNotification.gameObject != null)
        {
            wdTopNotification.gameObject.SetActive(false);
        }
        if (wdBotNotification.gameObject != null)
        {
            wdBotNotification.gameObject.SetActive(false);
        }
    }

    public void ShowCarSettings()
    {
        NGUITools.SetActive(wdCarSettings.gameObject, true);
        // Toggle plays each tween opposite to its last direction, so repeated calls alternate
        // between showing and hiding the settings and the icon colours.
        wdCarSettings.GetComponent<TweenAlpha>().Toggle();
        icCar.GetComponent<TweenColor>().Toggle();
        icRing.GetComponent<TweenColor>().Toggle();
        spCarShadow.GetComponent<TweenAlpha>().Toggle();
    }
    public void DisableCarSettings()
    {
        // Keeps the panel active unless its alpha is exactly 0, so only a finished fade-out
        // deactivates it.
        bool active = !(wdCarSettings.alpha == 0);
            NGUITools.SetActive(wdCarSettings.gameObject, active);
    }

    public void SwitchCamera(){
		Singleton<ManagerCarLoader>.instance.selectedCarStatus.ChangeCameraPosition();
	}
}
