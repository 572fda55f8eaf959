/*
 * Recolors a progress button's base square and vertical line, using red tones while it is pressed.
 * When it is released, both parts turn black.
 */
using UnityEngine;

public class GUIwdProgressButtonColors : MonoBehaviour
{
	//-------------------------------------------------------------------------------------------
	public UISprite spSquareBase;
	public UISprite spLineBaseV;
	//-------------------------------------------------------------------------------------------
	public void ColorBottonPressed()
	{
		spSquareBase.color = GUIUtils.instance.RojoPrincipal;
		spLineBaseV.color = GUIUtils.instance.RojoReborde;
	}

	public void ColorBottonUnpressed()
	{
		spSquareBase.color = GUIUtils.instance.Negro;
		spLineBaseV.color = GUIUtils.instance.Negro;
	}
}
