/*
 * Fills the map info widget that the car store, garage and workshop POIs share. Each update method
 * writes a localized title and description and switches which title label, tier widget and icon
 * label are active. Because each method sets only the widgets it needs, the last method called
 * decides the layout.
 */
using UnityEngine;

public class GUIWdFreeLocation : MonoBehaviour {

	//-------------------------------------------------------------------------------------------
	public UILabel lbTitle;
	//-------------------------------------------------------------------------------------------
	public UILabel lbTitleCarStore;
	//-------------------------------------------------------------------------------------------
	[Header("Tier")]
	//-------------------------------------------------------------------------------------------
	public UIWidget wdTier;
	//-------------------------------------------------------------------------------------------
	public UILabel icTier;
	//-------------------------------------------------------------------------------------------
	public UISprite spTierShadow;
	//-------------------------------------------------------------------------------------------
	public UILabel icLocation;
	//-------------------------------------------------------------------------------------------
	public UILabel icWorkshop;
	//-------------------------------------------------------------------------------------------
	public UILabel lbInfo;
	//-------------------------------------------------------------------------------------------
	public void UpdateGUICarStore(POICarStoreInfo poiCarStoreInfo)
	{
		// The dealership uses its own title label and shows the tier widget; the shared title
		// label is hidden.
		lbTitleCarStore.text = Localization.Get("general_dealership");
		
		NGUITools.SetActive(wdTier.gameObject, true);

		NGUITools.SetActive(lbTitle.gameObject, false);
		
		NGUITools.SetActive(icLocation.gameObject,true);
		NGUITools.SetActive(icWorkshop.gameObject,false);
		// The location icon label gets fixed text, 9 here and A in the garage layout.
		icLocation.text = "9";
		lbInfo.text = Localization.Get("Dealership_description");

	}
	//-------------------------------------------------------------------------------------------

	public void UpdateGUIGarage(POIGarageInfo poiGarageInfo)
	{
		lbTitle.text = Localization.Get("general_garage");

		NGUITools.SetActive(lbTitle.gameObject, true);
		NGUITools.SetActive(wdTier.gameObject, false);

		NGUITools.SetActive(icLocation.gameObject,true);
		NGUITools.SetActive(icWorkshop.gameObject,false);
		icLocation.text = "A";
		lbInfo.text = Localization.Get("garage_description");
	}

	//-------------------------------------------------------------------------------------------
	public void UpdateGUIWorkshop(POIWorkshopInfo poiWorkshopInfo)
	{
		lbTitle.text = Localization.Get("workshop_workshop");
		NGUITools.SetActive(wdTier.gameObject, false);

		NGUITools.SetActive(lbTitle.gameObject, true);

		// The workshop swaps the location icon for the workshop icon and leaves icLocation's text
		// as it was.
		NGUITools.SetActive(icLocation.gameObject,false);
		NGUITools.SetActive(icWorkshop.gameObject,true);


		lbInfo.text = Localization.Get("workshop_description");


	}
}
