/*
 * Drives the garage screen. SetCurrentCarShown, called with the car now on display, switches the
 * locked, unlocked and upgrade widget groups, stores the car in the car loader, centres and
 * highlights its entry in the car grid scroll, and saves the ID of an unlocked car under
 * KEY_SELECTED_CAR. The arrow, free-view, map, workshop and play actions pass control to the cars
 * manager, the camera and the scene singletons. Enabling the panel moves the camera to its detail
 * view, and disabling it returns the camera to the general view.
 */
using UnityEngine;
using System;
using Location.Map.Types;
using UnityEngine.SocialPlatforms;

public class GUIControllerGarage : MonoBehaviour
{
    public const string KEY_SELECTED_CAR = "KEY_SELECTED_CAR";

	public GUIControllerMainMenu controllerMainMenu;
    public GarageCameraBehaviour garageCameraBehaviour;
    public GarageCarsManager garageCarsManager;
    public GUIPnFreeView pnFreeView;
    public GameObject pnCarView;


    [Header("Current Car Details")]
    public GUIWdCarTrunkMain guiWdCarTrunkMain;
    public GUIWdCarProgress guiWdCarProgress;
    public GUIWdCarProgressUpgradesPerfomance guiWdCarProgressUpgradesPerfomance;
    public GUIWdCarProgressUpgradesTrunk guiWdCarProgressUpgradesTrunk;
    public GUIWdCarsGrid guiWdCarsGrid;

    [Header("Buttons References")]
    public UIWidget buyButton;
    public UIWidget driveButton;

    [Header("Elementos coche bloqueado")]
    public UIWidget wdLockedCarParent;
    public GUIWdCarLockedRequirement[] wdCarLockedRequirement;
    public UIGrid gridCarLockedRequirement;

    [Header("Elementos coche desbloqueado")]
    public UIWidget wdUnlockedCarParent;

    [Header("Elementos coche con mejora")]
    public UIWidget wdUpgradeableCarParent;

    public UIWidget wdUpgradeableCarRequirementsParent;
    public GUIWdCarLockedRequirement[] wdUpgradeableRequirement;
    public UIGrid gridUpgradeableRequirement;
    public GUIWdCarUpgradeController guiWdCarUpgradeController;
    public GUIWdCarLockedRequirementHoverUpgradesButton guiWdCarLockedRequirementHoverUpgradesButton;


    [Header("Panel con alpha a animar cuando se compra un coche")]
    public UIPanel pnGeneralView;

    [Header("Wd Maletero para que el panel de tutorial pueda tomar sus botones")]
    public UIWidget wdCarTrunk;

    #region Object Referencies

    private static GUIControllerGarage _instance;
    /// <summary>
    /// Cached lazily. FindObjectOfType runs only while the cache compares equal to null, so it
    /// searches again after the cached object is destroyed.
    /// </summary>
    public static GUIControllerGarage instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<GUIControllerGarage>();
            }
            return GUIControllerGarage._instance;
        }
    }

    #endregion



    void OnDisable()
    {
        if (garageCameraBehaviour != null) garageCameraBehaviour.CameraToGeneralView();
    }

    void OnEnable()
    {
        // Each time the garage opens, the time manager's internet check runs before the camera
        // moves to the detail view.
        Singleton<ManagerTime>.instance.CheckInternetPopup();
        garageCameraBehaviour.CameraToDetailView();
    }

    #region Controls las flechas
    public void NextCar()
    {
        garageCarsManager.ShowNextCar();
    }

    public void PreviousCar()
    {
        garageCarsManager.ShowPreviousCar();
    }
    #endregion

    /// <summary>
    /// Stays null until SetCurrentCarShown first runs. GetSelectedCarInfo falls back to the saved
    /// ID while it is null.
    /// </summary>
    CarInfo selectedCarInfo;

    public void SetCurrentCarShown(CarInfo ci)
    {
        selectedCarInfo = ci;
        bool isUnlock = selectedCarInfo.IsUnlock();
        // A locked car shows only the locked group. An unlocked car shows the unlocked and upgrade
        // groups, and shows the upgrade requirements only while carProgress.isHighLevel() is
        // false.
        NGUITools.SetActive(wdLockedCarParent.gameObject, !isUnlock);
        NGUITools.SetActive(wdUnlockedCarParent.gameObject, isUnlock);
        NGUITools.SetActive(wdUpgradeableCarParent.gameObject, isUnlock);
        NGUITools.SetActive(wdUpgradeableCarRequirementsParent.gameObject, isUnlock && !selectedCarInfo.carProgress.isHighLevel());

        Singleton<ManagerCarLoader>.instance.selectedCarInfo = selectedCarInfo;

        // The grid may not be filled yet. GetIndexFromCarInfo returns 0 for a car missing from the
        // grid, so the first entry is centred in that case.
        if (guiWdCarsGrid.scrollElements.Count > 0)
        {
            CenterScrollOnSelectedCar(guiWdCarsGrid.scrollElements[GetIndexFromCarInfo(selectedCarInfo)]);
        }

        // Only unlocked cars are saved as the selection. Browsing a locked car leaves the
        // previously saved ID in place.
        if (ci.IsUnlock())
        {
            Singleton<ManagerPlayerPrefs>.instance.SetInt(KEY_SELECTED_CAR, ci.ID);
        }
    }

    #region FadeGUIView

    public void HideGUIAlpha()
    {
        pnGeneralView.GetComponent<TweenAlpha>().enabled = true;
        pnGeneralView.GetComponent<TweenAlpha>().PlayForward();
        // Fading out also turns the back button off, and it stays off until ShowGUIAlpha turns it
        // back on.
        Singleton<BackButton>.instance.enabled = false;
    }

    public void ShowGUIAlpha()
    {
        pnGeneralView.GetComponent<TweenAlpha>().enabled = true;
        pnGeneralView.GetComponent<TweenAlpha>().PlayReverse();
        Singleton<BackButton>.instance.enabled = true;
    }

    #endregion

    #region Free View Controls
    public void GoToFreeView()
    {
        NGUITools.SetActive(pnFreeView.gameObject, true);
        // Free view orbits the displayed car's dummy transform from the camera's detail viewpoint.
        // The back button then runs BackFromFreeView, which brings back the car panel.
        pnFreeView.Initialize(garageCarsManager.GetCurrentCarDummyInfo().gameObject.transform, garageCameraBehaviour.detailViewPoint);
        NGUITools.SetActive(pnCarView.gameObject, false);
        Singleton<BackButton>.instance.AddAction(new BackButton.BackButtonAction(BackFromFreeView));
    }
    public void BackFromFreeView()
    {
        pnFreeView.FinalizeCamera();
        NGUITools.SetActive(pnFreeView.gameObject, false);
        NGUITools.SetActive(pnCarView.gameObject, true);
    }


    #endregion
    public void GoToGame()
    {
        // Hides the car panel, selects the displayed car in the cars manager, then hands over to
        // the main menu controller to start the game.
        pnCarView.gameObject.SetActive(false);
        garageCarsManager.SelectThisCar();
        controllerMainMenu.GoToGame();
    }

    public void OpenMap()
    {
        // The mapOpen flag blocks a second load while the map is open. It is set before LoadMap
        // runs.
        if(Singleton<ManagerScenes>.instance.mapOpen) 
			return;

        Singleton<ManagerScenes>.instance.mapOpen = true;
        Singleton<ManagerScenes>.instance.LoadMap();
    }

    public void GoToWorkshop()
	{
        // Builds a new interaction point from the workshop POI's spawn position and rotation, and
        // records that POI as current, before the workshop scene loads.
        Singleton<ManagerCarLoader>.instance.lastPointInteractionable = new PointInteractionable();
        Singleton<ManagerCarLoader>.instance.lastPointInteractionable.position = Singleton<ManagerPOIInfo>.instance.poisWorkshop.spawnPoint;
        Singleton<ManagerCarLoader>.instance.lastPointInteractionable.rotation = Singleton<ManagerPOIInfo>.instance.poisWorkshop.rotation;
		Singleton<ManagerCarLoader>.instance.currentPOIInfo = Singleton<ManagerPOIInfo>.instance.poisWorkshop;
		Singleton<ManagerScenes>.instance.LoadMainScene(MainScene.WORKSHOP, true);

	}

    public void BuyCar()
    {
        
    }

	public CarInfo GetSelectedCarInfo()
    {
        CarInfo ci = null;

        if (selectedCarInfo == null)
        {
            // With no car shown yet, reads the saved ID, using 1 when none is saved, and looks it
            // up through the car info manager.
            ci = Singleton<ManagerCarInfo>.instance.GetCarInfoById(Singleton<ManagerPlayerPrefs>.instance.GetInt(KEY_SELECTED_CAR, 1), false);
        }
        else
        {
            ci = selectedCarInfo;
        }
        return ci;
    }

    #region GuiScrollFunctions

    /// <summary>
    /// Last highlighted grid element, kept so the next call can clear its selected state.
    /// </summary>
    Transform lastElement;
    public void CenterScrollOnSelectedCar(Transform scrollElementTransform)
    {
        Transform item = scrollElementTransform;
        UIPanel sp = NGUITools.FindInParents<UIPanel>(item.gameObject);

        if (sp != null && sp.clipping != UIDrawCall.Clipping.None)
        {
            UIScrollView scrollView = sp.GetComponent<UIScrollView>();
            // The negated position of the item in the panel's local space is the panel offset that
            // brings the item to the panel origin.
            Vector3 pos = -sp.cachedTransform.InverseTransformPoint(item.position);

            // Keeps the current offset on any axis the scroll view cannot move along.
            if (!scrollView.canMoveHorizontally)
            {
                Vector3 vector = sp.cachedTransform.localPosition;
                pos.x = vector.x;
            }
            if (!scrollView.canMoveVertically)
            {
                pos.y = sp.cachedTransform.localPosition.y;
            }
            float sWidth = Screen.width;
            float sHeight = Screen.height;
            float fRatio = sWidth / sHeight;

            // Clamps x to at most 135 and at least -1750, or at least -1450 when width/height is
            // above 1.34. For example, on 1920x1080 (ratio about 1.78) an x of -1600 becomes
            // -1450, while on 1024x768 (ratio about 1.33) it stays -1600.
            if (pos.x > 135f)
                pos.x = 135f;
            else if (pos.x < -1450f && fRatio > 1.34f)
                pos.x = -1450f;
            else if (pos.x < -1750f)
                pos.x = -1750f;

            // SpringPanel animates the panel toward pos with a strength of 6.
            SpringPanel.Begin(sp.cachedGameObject, pos, 6f);
        }

        // The highlight moves even when no clipped panel is found above the item.
        if (lastElement)
        {
            lastElement.GetComponent<GUIWdScrollCarElement>().UpdateUISelected(false);
        }
        lastElement = scrollElementTransform;
        scrollElementTransform.GetComponent<GUIWdScrollCarElement>().UpdateUISelected(true);
    }

    /// <summary>
    /// Searches the grid's elements in order, matching by ID. It returns 0 when nothing matches,
    /// which looks the same as a match at the first position.
    /// </summary>
    public int GetIndexFromCarInfo(CarInfo carInfo)
    {
        int indexAux = 0;
        int index = 0;
        foreach (var scrollElement in guiWdCarsGrid.scrollElements)
        {
            if (scrollElement.GetComponent<GUIWdScrollCarElement>().carInfo.ID == carInfo.ID)
            {
                index = indexAux;
                break;
            }
            indexAux++;
        }

        return index;
    }
    #endregion
}
