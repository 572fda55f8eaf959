/*
 * Owns the mission slot widgets of one panel, in the menu or in the game. On enable it starts a
 * coroutine that binds the first three widgets of each array to the MissionsManager's three slots.
 * It then calls UpdateData on every widget every 0.1 s of unscaled time until the object is
 * disabled. While open it sets a flag on the main menu, and on close it runs the upgrade tutorial
 * check. It also handles the buttons that open the missions panel, return to the garage or start
 * driving.
 */
using System.Collections;
using UnityEngine;

public class GUIWdMissionsController : MonoBehaviour
{
    public const float refreshRate = 0.1f;

    public GUIWdMissionSlotController[] missionSlots;
    public GUIWdMissionSlotControllerGame[] missionSlotsGame;
    public GUIWdTopBar guiWdTopBar;

    MissionsManager missionManager;
    GUIControllerGame guiControllerGame;

    [Header("Solo se asigna en escena 1Mainmenu", order=0)]
    public UIWidget wdDriveButton;

    /// <summary>
    /// Selects the in-game branch of OpenMissionsPanel, which swaps the HUD for the top bar and
    /// pauses the game.
    /// </summary>
    public bool isInGAME;
    
    //------------------------------------------
    // OnEnable
    //------------------------------------------
    void OnEnable()
    {
        if (wdDriveButton != null && ManagerCarLoader.instance != null)
        {
            // The drive button is shown only while the selected car is unlocked. The null checks
            // skip this in scenes that have no drive button or car loader.
            NGUITools.SetActive(wdDriveButton.gameObject, ManagerCarLoader.instance.selectedCarInfo.IsUnlock());
        }

        // StartCrono calls Init first, so every enable binds the slots again before the refresh
        // loop starts.
        StartCoroutine(StartCrono());

        // Chequeo de los popups
        ManagerTime.instance.CheckInternetPopup();

        // Aviso para que no salga el popup de mision actualizada
        if (ManagerScenes.instance.GetCurrentMainScene() == MainScene.MAIN_MENU && GUIControllerMainMenu.instance != null)
        {
            // This flag is cleared again in OnDisable.
            GUIControllerMainMenu.instance.pnMissionsOpenIsOpen = true;
        }
    }

    //------------------------------------------
    // OnDisable
    //------------------------------------------
    void OnDisable()
    {
        // Ends the StartCrono loop; the next enable starts it again.
        StopAllCoroutines();

        // Chequeo de los tutoriales de mejora para saber si comenzar o finalizar una tutorial
        if (ManagerScenes.instance != null && ManagerScenes.instance.GetCurrentMainScene() == MainScene.MAIN_MENU)
        {
            if (GUIControllerMainMenu.instance)
            {
                GUIControllerMainMenu.instance.pnMissionsOpenIsOpen = false;
            }

            // Runs only in the main menu, after the open flag has been cleared.
            ManagerTutorial.instance.CheckUpgradeable();
        }
    }

    //------------------------------------------
    // Init
    //------------------------------------------
    public void Init()
    {
        missionManager = MissionsManager.instance;
        
        if (missionManager != null)
        {
            // A non-empty array must hold at least three widgets, because indices 0 to 2 are bound
            // directly. Widgets after the third are not bound here.
            if (missionSlots != null && missionSlots.Length > 0)
            {
                missionSlots[0].Init(missionManager.slot1);
                missionSlots[1].Init(missionManager.slot2);
                missionSlots[2].Init(missionManager.slot3);
            }

            if (missionSlotsGame != null && missionSlotsGame.Length > 0)
            {
                missionSlotsGame[0].Init(missionManager.slot1);
                missionSlotsGame[1].Init(missionManager.slot2);
                missionSlotsGame[2].Init(missionManager.slot3);
            }
        }
        else
        {
            // Without the manager the slots stay unbound and CorUpdate does nothing.
            Debug.LogError("[GUIWdMissionsController] - Init: Unable to grab the MissionsManager!");
        }
        
        // This is null when no GUIControllerGame exists. Only the game-scene paths of
        // OpenMissionsPanel and BackMissionInGame use it.
        guiControllerGame = FindObjectOfType<GUIControllerGame>();
    }

    //------------------------------------------
    // StartCrono
    //------------------------------------------
    IEnumerator StartCrono() {
        // initialization
        Init();

        // loop while playing
        while (Application.isPlaying)
        {
            CorUpdate();
            yield return CoroutineUtil.WaitForUnscaledSeconds(refreshRate);
        }
    }

    
    //------------------------------------------
    // CorUpdate
    //------------------------------------------
    private void CorUpdate()
    {
        // Unity's null check: a missing or destroyed manager skips the refresh.
        if (missionManager)
        {
            if (missionSlots!=null && missionSlots.Length>0)
            {
                for (int i = 0; i < missionSlots.Length; i++)
                {
                    missionSlots[i].UpdateData();
                }
            }

            if (missionSlotsGame != null && missionSlotsGame.Length > 0)
            {
                for (int i = 0; i < missionSlotsGame.Length; i++)
                {
                    missionSlotsGame[i].UpdateData();
                }
            }
        }        
    }

    //------------------------------------------
    // OpenMissionsPanel
    //------------------------------------------
    public void OpenMissionsPanel()
    {
        if (isInGAME)
        {
            // Swaps the HUD and the pause panel for the persistent elements and the top bar. It
            // then resets the top bar's flags and shows its missions tab.
            guiControllerGame.guiWdHUD.gameObject.SetActive(false);
            guiControllerGame.persistenElements.gameObject.SetActive(true);
            guiWdTopBar.gameObject.SetActive(true);
            guiControllerGame.guiPnPause.gameObject.SetActive(false);
            guiWdTopBar.ResetFlags();
            guiWdTopBar.ShowMissions();

            // The back button then runs BackMissionInGame, which hides the panel and closes the
            // pause.
            BackButton.instance.AddAction(BackMissionInGame);
            
            Scene2GameLogic.instance.Pause();
        }
        else
        {
            if (ManagerScenes.instance.GetCurrentMainScene() == MainScene.GAME)
            {
                // In the game scene an open additive map scene is unloaded; otherwise the game is
                // paused first. Either way the missions tab is shown afterwards.
                if (ManagerScenes.instance.mapOpen)
                {
                    ManagerScenes.instance.UnloadLastSceneAditive();
                }
                else
                {
                    guiControllerGame.OnPause();
                }
            }
            
            guiWdTopBar.ShowMissions();
        }
    }

    private void BackMissionInGame()
    {
        guiWdTopBar.ResetFlags();
        guiWdTopBar.pnMissions.gameObject.SetActive(false);
        guiControllerGame.OnClosePause();
    }

    //------------------------------------------
    // GoToGaraje
    //------------------------------------------
    public void GoToGaraje() {

        if (ManagerScenes.instance.GetCurrentMainScene() != MainScene.MAIN_MENU)
        {            
            // Outside the main menu the selected car is remembered and the menu is loaded straight
            // to its details. In the main menu this only opens the missions panel.
            ManagerScenes.instance.idCarToShow = ManagerCarLoader.instance.selectedCarInfo.ID;
            ManagerScenes.instance.goToCarDetails = true;
            ManagerScenes.instance.LoadMainScene(MainScene.MAIN_MENU, true);
        }
        else
        {
            OpenMissionsPanel();
        }

               
    }

    public void DriveButton()
    {
        if (ManagerScenes.instance.GetCurrentMainScene() == MainScene.GAME)
        {
            OpenMissionsPanel();

            // After the panel opens, the pause panel is told to continue if one exists in the
            // scene.
            GUIPnPause guiPnPause = FindObjectOfType<GUIPnPause>();
            if (guiPnPause)
            {
                guiPnPause.Continue();
            }
        }
        else
        {
            // A fresh spawn point is taken from the garage or workshop POI. In any other scene it
            // keeps its constructed defaults.
            ManagerCarLoader.instance.lastPointInteractionable = new PointInteractionable();
            if (ManagerScenes.instance.GetCurrentMainScene() == MainScene.MAIN_MENU)
            {
                ManagerCarLoader.instance.lastPointInteractionable.position = ManagerPOIInfo.instance.poisGarage.spawnPoint;
                ManagerCarLoader.instance.lastPointInteractionable.rotation = ManagerPOIInfo.instance.poisGarage.rotation;
            }
            else if (ManagerScenes.instance.GetCurrentMainScene() == MainScene.WORKSHOP)
            {
                ManagerCarLoader.instance.lastPointInteractionable.position = ManagerPOIInfo.instance.poisWorkshop.spawnPoint;
                ManagerCarLoader.instance.lastPointInteractionable.rotation = ManagerPOIInfo.instance.poisWorkshop.rotation;
            }

            // The start is logged with the car's ID and level before the game scene loads.
            ManagerAnalitycs.instance.StartGame(ManagerCarLoader.instance.selectedCarInfo.ID, ManagerCarLoader.instance.selectedCarInfo.carProgress.level);

            ManagerScenes.instance.LoadMainScene(MainScene.GAME, true);
        }
    }
}
