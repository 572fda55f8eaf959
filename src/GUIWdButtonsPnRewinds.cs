/*
 * Holds inspector references to the rewind panel's free and paid apply buttons.
 */
using UnityEngine;

public class GUIWdButtonsPnRewinds : MonoBehaviour {

	public UIWidget widget;
	
	[Header("GUI References")]
	public UIWidget wdApplyFreeButton;
	public UIWidget wdApplyBuyButton;
	
}
