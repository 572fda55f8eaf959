/*
 * Runs the car paint workshop screen. It spawns a dummy of the selected car, lets the player pick
 * a part (body, windscreen or rims), then a tone and a color, previews that color on the car, and
 * pays for it or applies it. Picking a part swaps in the ControllerWorkshop subclass for that
 * part. Every color lookup, preview, apply and revert then goes through that controller together
 * with carColorsInfo, the snapshot of the car's colors. Color cells report clicks through a static
 * event and tone buttons through NGUI delegates, so both end in ClickedColor or ClickedTone.
 * Back-button actions registered here move between free view, part editing and the car preview.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public delegate void CarCustomizationEventCallBack();
public delegate void CarCustomizationPayEventCallBack();

public class GUIControllerWorkshop : MonoBehaviour 
{
	public GameObject spawnPoint;
	[Header("Paneles GUI")]
	public UIPanel pnWorkshopCarPartSelection;
	public UIPanel pnWorkshopCarpainting;
    public UIPanel pnFreeView;
    public UIPanel pnLostLastChanges;

	[Header("pnWorkshopCarpainting")]
	public UIGrid wdTonePickerGrid;
	public UIGrid wdColorPickerGrid;

	[Header("pnPayButton")]
	public UIWidget wdPayButton;
	public UILabel lbPayButton;

	[Header("pnApplyButton")]
	public UIWidget wdApplyButton;
	public UILabel lblApplyButton;

	[Header("pnLostLastChanges")]
	public UILabel lbElementName;
	public UILabel lbElementPrice;
	public UILabel lbAlreadyBought;

	[Header("pnCarPartButton")]
	public CarPartSelector carPartBodyButton;
	public CarPartSelector carPartWindScreenButton;
	public CarPartSelector carPartWheelCoverButton;

	[Header("pnFreView")]
	public UIWidget wdFreeViewButton;
	public Camera cameraFreeView;

	[Header("camera3D")]
	public Camera mainCamera;
	public Transform cameraMainPosition;
	public Transform cameraWheelPosition;
	public Transform cameraBodyPosition;
	public Transform cameraWindowPosition;

	/// <summary>
	/// Part shown by the painting panel; EnterFreeView reads it to choose the free-view camera
	/// start, so it must be set before free view opens.
	/// </summary>
	private CarPartSelector currentCarPart;

	public CarInfo carInfo;
	public CarStatus carStatus;

	[Header("Prefab GRID")]
	public GameObject prefabTone;
	public GameObject prefabBackground;

	public UILabel lblCarPartSelected;
	public UILabel icCarpartSelected;
	
	/// <summary>
	/// Color currently previewed on the car. CheckCanChangeView compares it with the current car
	/// color to decide whether unsaved changes would be lost.
	/// </summary>
	public ColorInfo colorInfoSelected;
	
	private ColorToneInfo colorToneInfoSelected;
	private GUIWdWorkshopColor gUIWdWorkshopColor;
    private GUIPnFreeView guiPnFreeView;

	private CarPartSelector currentSelector;
	/// <summary>
	/// Body, window and rim colors read from the selected car's configuration at load.
	/// currentCarColor reads the part's current color from it, and it is passed to the controller's
	/// ApplyChanges and NotApplyChanges.
	/// </summary>
	public CarColorsInfo carColorsInfo;

	/// <summary>
	/// Null until a part is first selected. CheckCanChangeView treats null as nothing to lose, and
	/// OnDisable skips the revert while it is null.
	/// </summary>
	private ControllerWorkshop controllerWorkshop;
	
	/// <summary>
	/// Guards InicializaWorkShopCar so re-enabling the component does not spawn a second dummy car.
	/// </summary>
	private bool isLoaded;

	/// <summary>
	/// Raised after a color has been painted and applied, whether it was paid for or already owned.
	/// </summary>
	public static event CarCustomizationEventCallBack OnCarCustomizationApply;
	public static event CarCustomizationPayEventCallBack OnCarCustomizationPay ;

	/// <summary>
	/// Kept so Localize can relabel the selected part when the language changes; it is set only by
	/// UpdateUICarPartSelected.
	/// </summary>
	private CarPartSelector lastCarPartSelector;
	
	
	public GameObject carDummy;
	public CarDummyInfo carDummyInfo;

	/// <summary>
	/// Set on entering free view and cleared by the next LoadColorBackgrounds, which uses it to
	/// bring back the pay and apply buttons that HideAll turned off.
	/// </summary>
	private bool freeview ;
	#region Unity Events
	private void OnEnable()
	{
		
		// Any GUIWdWorkshopColor cell clicked while this screen is enabled ends up in
		// ClickedColor.
		GUIWdWorkshopColor.OnWorkShopBackgroundPicked  += ClickedColor;
		Localization.onLocalize  += Localize;
		if(!isLoaded)
			InicializaWorkShopCar();	

	
		Singleton<BackButton>.instance.AddAction(OpenMap);

		
	}

	/// <summary>
	/// Leaving the screen reverts any previewed, unapplied color on the car and persists the car's
	/// visual colors. It then closes the lost-changes dialog, stops the delayed free-view button
	/// and unregisters OpenMap.
	/// </summary>
	private void OnDisable()
	{
		
		GUIWdWorkshopColor.OnWorkShopBackgroundPicked  -= ClickedColor;
		Localization.onLocalize  -= Localize;
		if(controllerWorkshop != null){
		 controllerWorkshop.NotApplyChanges(carStatus,carColorsInfo);
		 if(carStatus!=null)
			carStatus.SaveVisualsColor();
		}
		if(pnLostLastChanges!=null)
			pnLostLastChanges.gameObject.SetActive(false);
		StopAllCoroutines();
		if(Singleton<BackButton>.instance){
			Singleton<BackButton>.instance.RemoveAction(OpenMap);
		}
		
	}

    private void Localize()
    {
        // Assumes a part has been selected already, because lastCarPartSelector is null before
        // that.
        lblCarPartSelected.text = Localization.Get(CarPartToLocalizableKey(lastCarPartSelector.carPart));
	}
	#endregion
	
	/// <summary>
	/// Spawns the dummy of the selected car under spawnPoint and hands its CarDummyInfo to the
	/// three part buttons. It snapshots the car's colors into carColorsInfo, then opens the preview
	/// view. controllerWorkshop is still null here, so CheckCanChangeView lets LoadPreviewCarMode
	/// through.
	/// </summary>
	public void InicializaWorkShopCar()
    {
		isLoaded = true;
        carInfo = Singleton<ManagerCarLoader>.instance.selectedCarInfo;  
        carDummy = Instantiate(carInfo.dummyCar,spawnPoint.transform.position,spawnPoint.transform.rotation) as GameObject;
        carDummy.transform.SetParent(spawnPoint.transform);
		carStatus= carDummy.GetComponentInChildren<CarStatus>();
		


		carDummyInfo = carDummy.GetComponent<CarDummyInfo>();
        carPartBodyButton.Initialize (carDummyInfo);
        carPartWheelCoverButton.Initialize (carDummyInfo);
        carPartWindScreenButton.Initialize (carDummyInfo);
        pnWorkshopCarpainting.gameObject.SetActive(false);
        guiPnFreeView = pnFreeView.GetComponent<GUIPnFreeView>();
		carColorsInfo = new CarColorsInfo(Singleton<ManagerCarLoader>.instance.selectedCarInfo.carVisualsConfiguration.colorConfiguration.colorInfo.bodyColor, Singleton<ManagerCarLoader>.instance.selectedCarInfo.carVisualsConfiguration.colorConfiguration.colorInfo.windowColor, Singleton<ManagerCarLoader>.instance.selectedCarInfo.carVisualsConfiguration.colorConfiguration.colorInfo.rimColor);
		LoadPreviewCarMode();

    }

    /// <summary>
    /// Turns off every panel, button and the free-view camera. Callers then enable only what their
    /// view needs.
    /// </summary>
    private void HideAll()
    {
		carPartBodyButton.Disable();
		carPartWheelCoverButton.Disable();
		carPartWindScreenButton.Disable();
		wdPayButton.gameObject.SetActive(false);
		NGUITools.SetActive(pnWorkshopCarPartSelection.gameObject,false);
        pnWorkshopCarpainting.gameObject.SetActive(false);
        pnFreeView.gameObject.SetActive(false);
        wdFreeViewButton.gameObject.SetActive(false);
        cameraFreeView.gameObject.SetActive(false);

    }

    private void EnableButton()
    {
		carPartBodyButton.Enable();
		carPartWheelCoverButton.Enable();
		carPartWindScreenButton.Enable();
		
		NGUITools.SetActive(pnWorkshopCarPartSelection.gameObject,true);

		
		return;
    }

	private void ClickedTone(ColorToneInfo workShopTone)
	{
		LoadColorBackgrounds(workShopTone);
		RefreshToneUI(workShopTone);
	}

	/// <summary>
	/// Moves the selection marker from the previous cell to the clicked one and previews the color
	/// on the car. Owned colors and the part's default color show the apply button; any other color
	/// shows the pay button. The price label is updated in both cases.
	/// </summary>
	private void ClickedColor(GUIWdWorkshopColor workShopColor)
	{
		if(gUIWdWorkshopColor!=null)
			gUIWdWorkshopColor.UnSelect();

		gUIWdWorkshopColor = workShopColor;
		gUIWdWorkshopColor.Select();

		colorInfoSelected = workShopColor.colorInfo;
		controllerWorkshop.UpdateColor(carStatus,colorInfoSelected);
		
		if(colorInfoSelected.status == PurchaseStatus.Purchase || controllerWorkshop.ColorDefault(carInfo)==colorInfoSelected)
		{
			wdPayButton.gameObject.SetActive(false);
			wdApplyButton.gameObject.SetActive(true);

			controllerWorkshop.UpdateApplyButton(carColorsInfo, colorInfoSelected, wdApplyButton);
		}
		else
		{
			wdApplyButton.gameObject.SetActive(false);
			wdPayButton.gameObject.SetActive(true);
			
		}

		lbPayButton.text = colorInfoSelected.price.ToString("N0",Singleton<GUIUtils>.instance.ci);

		RefreshColorGridUI ();
	}

	/// <summary>
	/// Registers LoadPreviewCarMode as the back action so back leaves the part editor through the
	/// unsaved-changes check.
	/// </summary>
	public void CarPartClicked(CarPartSelector carPart)
	{
		Singleton<BackButton>.instance.AddAction(LoadPreviewCarMode);
		currentSelector = carPart;
		UpdateUICarPartSelected (carPart);
	}

	/// <summary>
	/// Builds the painting panel for a part. HideAll also hides the free-view button, and the
	/// coroutine shows it again 0.8 seconds later. The switch picks the controller, and part values
	/// outside the three cases keep the previous controller. When fromFreeView is true, the tone
	/// and color chosen before free view are kept; otherwise the selection is reset to the car's
	/// current color.
	/// </summary>
	private void UpdateUICarPartSelected(CarPartSelector carPartSelector,bool fromFreeView = false)
	{
		HideAll ();
		pnWorkshopCarpainting.gameObject.SetActive (true);
		StartCoroutine (workarroundFreeView ());
		PlayTransition (carPartSelector.cameraPosition);
		
		switch (carPartSelector.carPart) 
		{
		case CarPart.Body:
			controllerWorkshop = new ControllerWorkshopBody();
			break;
		case CarPart.WindScreen:
			controllerWorkshop = new ControllerWorkshopWindow();
			break;
		case CarPart.WheelCover:
			controllerWorkshop = new ControllerWorkshopRims();
			break;
		}
		currentCarPart = carPartSelector;
		lastCarPartSelector = carPartSelector; 
		
		lblCarPartSelected.text = Localization.Get (CarPartToLocalizableKey(carPartSelector.carPart));
		icCarpartSelected.text = CarPartSelectedToIconChar (carPartSelector.carPart);
		
		
		WorkShopValues workShopValuesKV = controllerWorkshop.CurrentRangeColor ();
		
		// Old tone buttons are only deactivated, not destroyed, before the new ones are added.
		foreach (Transform tr in wdTonePickerGrid.GetChildList()) 
		{
			tr.gameObject.SetActive (false);
		}
		
		foreach (ColorToneInfo toneValue in workShopValuesKV.tone)
		{
			GameObject tone = NGUITools.AddChild (wdTonePickerGrid.gameObject,prefabTone);
			GUIWdWorkshopTone tonoValuesGUI = tone.GetComponent<GUIWdWorkshopTone> ();
			tonoValuesGUI.Inicialice (toneValue);
			// Per-iteration copy so each button's delegate keeps its own tone rather than sharing
			// the loop variable.
			var workArroundClicked = toneValue;
			UIButton button = tone.GetComponent<UIButton>();
			EventDelegate.Set(button.onClick, delegate() {
				ClickedTone(workArroundClicked);
			});
		}

		wdTonePickerGrid.repositionNow = true;
		wdTonePickerGrid.Reposition ();
		if (!fromFreeView) 
		{
			colorToneInfoSelected = null;
			// Preselects the first tone whose colors contain the car's current color. If none
			// does, the first tone is used, which needs the tone list to be non-empty.
			foreach (ColorToneInfo toneValue in workShopValuesKV.tone) 
			{
				var colorInfo = Array.Find (toneValue.background, delegate(ColorInfo x) {
					return x.Equals (currentCarColor ());
				});
				if (colorInfo != null) {
					colorToneInfoSelected = toneValue;
					break;
				}
			}

			if (colorToneInfoSelected == null)
				colorToneInfoSelected = workShopValuesKV.tone [0];

			colorInfoSelected = currentCarColor ();
		}
		// Fills the color grid for the chosen tone and highlights that tone's button.
		ClickedTone (colorToneInfoSelected);
	}

	private string CarPartToLocalizableKey(CarPart part)
	{
		switch(part){
			case CarPart.Body: return "workshop_body_paint";  
			case CarPart.WheelCover: return "workshop_rims_paint";  
			case CarPart.WindScreen: return "workshop_window_tint";  
			default: return string.Empty;
		}
	}

	/// <summary>
	/// Single characters written into the icCarpartSelected label; parts outside the three cases
	/// get an empty string.
	/// </summary>
	private string CarPartSelectedToIconChar(CarPart part)
	{
		switch(part){
			case CarPart.Body: return "b";  
			case CarPart.WheelCover: return "a";  
			case CarPart.WindScreen: return "c";  
			default: return string.Empty;
		}
	}
	
	/// <summary>
	/// Opens the lost-changes dialog instead of leaving the part. Only one of the price label or
	/// the already-bought label shows, depending on the previewed color's purchase status.
	/// LoadPreviewCarMode is registered again so a back press from the dialog runs the same check.
	/// </summary>
	private void UpdateUICarPartSelectedNotSave(string text)
	{
		pnLostLastChanges.gameObject.SetActive(true);
		lbElementName.text = text;
		if(colorInfoSelected.status==PurchaseStatus.NotPurchase)
			lbElementPrice.text = colorInfoSelected.price.ToString("N0",Singleton<GUIUtils>.instance.ci);
		
		NGUITools.SetActive(lbElementPrice.gameObject,colorInfoSelected.status==PurchaseStatus.NotPurchase);
		NGUITools.SetActive(lbAlreadyBought.gameObject,colorInfoSelected.status==PurchaseStatus.Purchase);
		
		Singleton<BackButton>.instance.AddAction(LoadPreviewCarMode);
	}
	
	private void UpdateUILevelNotReached(int nivel)
	{
		wdPayButton.gameObject.SetActive(false);
		wdApplyButton.gameObject.SetActive(false);
	}

	/// <summary>
	/// Used by the dialog's apply choice. An unowned color is bought first with its price in hard
	/// currency, and the paint-and-apply step runs from the billing callback; an owned color is
	/// applied straight away.
	/// </summary>
	public void ApplyChanges()
	{
		
		if(colorInfoSelected.status==PurchaseStatus.NotPurchase)
			Singleton<ManagerBilling>.instance.Buy(PaintCarAndApplyOnPay,new Price[]{new Price(colorInfoSelected.price,CurrencyType.HARD_CURRENCY)});
		else PaintCarAndApply();
	}
	/// <summary>
	/// Reverts the car to the saved colors and resets the selection to the current color before
	/// running the back action. Because of that order, the CheckCanChangeView inside
	/// LoadPreviewCarMode now passes.
	/// </summary>
	public void NotApplyChanges()
	{		
		controllerWorkshop.NotApplyChanges(carStatus,carColorsInfo);
		colorInfoSelected = currentCarColor();
		carStatus.SaveVisualsColor();
		Singleton<BackButton>.instance.ExecuteBackButtonAction();
	}
	/// <summary>
	/// Buys the color without applying it; PaintOnPay marks it owned and then offers the apply
	/// button.
	/// </summary>
	public void PayColor()
	{
		Singleton<ManagerBilling>.instance.Buy(PaintOnPay,new Price[]{new Price(colorInfoSelected.price,CurrencyType.HARD_CURRENCY)});
	}
	/// <summary>
	/// Writes the previewed color into the car and carColorsInfo through the part's controller,
	/// then persists it. Refreshing the grid moves the current-color marker to the applied cell.
	/// </summary>
	public void ApplyColor()
	{
		
		controllerWorkshop.ApplyChanges(carStatus,carColorsInfo,colorInfoSelected);
		carStatus.SaveVisualsColor();
		wdApplyButton.gameObject.SetActive(false);
		RefreshColorGridUI ();

	}

	/// <summary>
	/// Analytics get a purchase only when the color was not owned before, so applying an owned
	/// color reports nothing. The color is then marked purchased and saved.
	/// </summary>
	private void PaintCar()
	{

		if(colorInfoSelected.status != PurchaseStatus.Purchase)
		{
			Singleton<ManagerAnalitycs>.instance.VanityPurchase(Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID, Singleton<ManagerCarLoader>.instance.selectedCarInfo.carProgress.level, colorInfoSelected.type_index, colorInfoSelected.type, colorInfoSelected.price, colorInfoSelected.id);
		}
		colorInfoSelected.status = PurchaseStatus.Purchase;
		colorInfoSelected.Save();
		wdPayButton.gameObject.SetActive(false);
		RefreshColorGridUI ();
		
	}

	private void PaintOnPay()
	{
		PaintCar ();
		wdApplyButton.gameObject.SetActive(true);
		if (OnCarCustomizationPay != null)
			OnCarCustomizationPay ();

	}

	private void PaintCarAndApplyOnPay()
	{
		PaintCarAndApply ();
		if (OnCarCustomizationPay != null)
			OnCarCustomizationPay ();
	}

	

	/// <summary>
	/// Ends by running the pending back action, which leaves the part editor after the change is
	/// applied.
	/// </summary>
	public void PaintCarAndApply()
	{
		PaintCar ();
		ApplyColor ();
		if (OnCarCustomizationApply != null)
			OnCarCustomizationApply ();
		Singleton<BackButton>.instance.ExecuteBackButtonAction();
	}

	/// <summary>
	/// Rebuilds the color grid for a tone. The default color cell comes first, and the tone's
	/// colors follow with the default skipped so it does not appear twice. DestroyImmediate removes
	/// the old cells at once, so Reposition sees only the new ones.
	/// </summary>
	private void LoadColorBackgrounds(ColorToneInfo tonoValuesGUI)
	{
		colorToneInfoSelected = tonoValuesGUI;

		// Restores pay or apply visibility on return from free view with the same rule as
		// ClickedColor: pay for an unowned non-default color, apply for an owned or default one.
		if (freeview) {
			wdPayButton.gameObject.SetActive (freeview && colorInfoSelected.status == PurchaseStatus.NotPurchase && controllerWorkshop.ColorDefault (carInfo) != colorInfoSelected);
			wdApplyButton.gameObject.SetActive (freeview && (colorInfoSelected.status == PurchaseStatus.Purchase || controllerWorkshop.ColorDefault (carInfo) == colorInfoSelected));
			freeview = false;
		}
		

		foreach (Transform child in wdColorPickerGrid.GetChildList()) 
		{
			child.gameObject.SetActive(false);
			DestroyImmediate(child.gameObject);
		}

		if (colorToneInfoSelected != null) 
		{

			var defaultColor = controllerWorkshop.ColorDefault(carInfo);
			
			GameObject background = NGUITools.AddChild (wdColorPickerGrid.gameObject, prefabBackground);
			GUIWdWorkshopColor backgroundTonoValues = background.GetComponent<GUIWdWorkshopColor> ();
			backgroundTonoValues.InicialiceDefault (defaultColor);
			foreach (ColorInfo colorValues in colorToneInfoSelected.background)
			{
				if(colorValues.Equals(defaultColor))
					continue;
				var workArroundColorValues = colorValues;
				background = NGUITools.AddChild (wdColorPickerGrid.gameObject, prefabBackground);
				backgroundTonoValues = background.GetComponent<GUIWdWorkshopColor> ();
				backgroundTonoValues.Inicialice (workArroundColorValues);
				
			}
			
			RefreshColorGridUI ();
		}

		wdColorPickerGrid.repositionNow = true;
		wdColorPickerGrid.Reposition ();
	}

	private void RefreshToneUI(ColorToneInfo tone)
	{
		foreach (Transform tr in wdTonePickerGrid.GetChildList()) 
		{
			var tono = tr.gameObject.GetComponent<GUIWdWorkshopTone>();
			tono.Refresh(tone);
		}
	}
	private void RefreshColorGridUI()
	{
		foreach (Transform tr in wdColorPickerGrid.GetChildList()) 
		{
			var tono = tr.gameObject.GetComponent<GUIWdWorkshopColor>();
			// Each cell marks itself against the previewed color and the car's current color.
			tono.Refresh(colorInfoSelected,currentCarColor());
		}
	}

	public void GoTo2Game()
	{
		Singleton<ManagerScenes>.instance.LoadMainScene(MainScene.GAME,true);

	}

	public void OpenMap()
	{
		// Prevents loading the map a second time while it is already open.
		if(Singleton<ManagerScenes>.instance.mapOpen)
		return;
		Singleton<ManagerScenes>.instance.mapOpen = true;
		Singleton<ManagerScenes>.instance.LoadMap();
		StopCoroutine (workarroundFreeView ());
	}

	public void OpenGarage() {
		Singleton<ManagerScenes>.instance.GoToGarage (Singleton<ManagerCarLoader>.instance.selectedCarInfo);
	}

	/// <summary>
	/// Returns to the whole-car view with the part buttons when nothing unsaved is pending.
	/// Otherwise it shows the lost-changes dialog for the current part.
	/// </summary>
	public void LoadPreviewCarMode()
	{ 
		if (CheckCanChangeView ()){
		
		HideAll ();
		
		EnableButton();
		
		PlayTransition (cameraMainPosition);
	}else {
		UpdateUICarPartSelectedNotSave(Singleton<GUIUtils>.instance.GetCarPaintPartKeyFromCarPart (currentSelector.carPart));
		}
	}

	public void PlayTransition(Transform to)
	{
		mainCamera.GetComponent<CameraTransition> ().Move (to);
	}

	/// <summary>
	/// Returns false only when a part controller exists and the previewed color is non-null and
	/// differs from the car's current color; every other case returns true. Example: body currently
	/// red with blue previewed gives false, while previewing red again gives true.
	/// </summary>
	private bool CheckCanChangeView(){
		if(controllerWorkshop != null){
			if(colorInfoSelected == null || currentCarColor().Equals(colorInfoSelected))
				return true;
			if((colorInfoSelected != null && !currentCarColor().Equals(colorInfoSelected)) ||
			   (colorInfoSelected != null && !currentCarColor().Equals(colorInfoSelected)) && controllerWorkshop.ColorDefault(carInfo).Equals(colorInfoSelected))
				return false;
		}
		return true;
	}

	/// <summary>
	/// The camera starts free view from the stored position for the current part. Back exits
	/// through ExitFreeView.
	/// </summary>
	public void EnterFreeView()
	{
		freeview = true;
		Singleton<BackButton>.instance.AddAction(new BackButton.BackButtonAction(ExitFreeView));
		HideAll ();
		pnFreeView.gameObject.SetActive (true);
		cameraFreeView.gameObject.SetActive (true);
		switch (currentCarPart.carPart) 
		{
		case CarPart.Body:
			guiPnFreeView.InitializeAndMove(spawnPoint.transform,mainCamera.transform,cameraBodyPosition);
			break;
		case CarPart.WindScreen:
			guiPnFreeView.InitializeAndMove(spawnPoint.transform,mainCamera.transform,cameraWindowPosition);
			break;
		case CarPart.WheelCover:
			guiPnFreeView.InitializeAndMove(spawnPoint.transform,mainCamera.transform,cameraWheelPosition);
			break;
		}
	}

	/// <summary>
	/// Rebuilds the part panel with fromFreeView set, so the tone and previewed color from before
	/// free view stay selected.
	/// </summary>
	private void ExitFreeView()
	{
		guiPnFreeView.FinalizeCamera ();
		HideAll ();
		UpdateUICarPartSelected (currentSelector,true);
	}

	IEnumerator workarroundFreeView()
	{
		yield return new WaitForSeconds (0.8f);
		wdFreeViewButton.gameObject.SetActive(true);
	}

	/// <summary>
	/// Needs controllerWorkshop to be set, so it is only valid after a part has been chosen.
	/// </summary>
	private ColorInfo currentCarColor()
	{
		return controllerWorkshop.CurrentCarColor (carColorsInfo);
	}
}
