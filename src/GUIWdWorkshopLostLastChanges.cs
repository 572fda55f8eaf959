/*
 * Buttons of the lost-changes dialog forward discard or apply to GUIControllerWorkshop, then hide
 * the dialog.
 */
using UnityEngine;

public class GUIWdWorkshopLostLastChanges : MonoBehaviour 
{
	public GUIControllerWorkshop controllerWorkshop;
	public void DiscardChanges()
	{
		controllerWorkshop.NotApplyChanges();
		NGUITools.SetActive(this.gameObject,false);
	}
	
	public void ApplyChanges()
	{
		controllerWorkshop.ApplyChanges();
		NGUITools.SetActive(this.gameObject,false);
	}
}
