/*
 * Holds sprite and label references for a top bar button's colors.
 */
using UnityEngine;

public class GUITopBarButtonColors : MonoBehaviour {

	public UISprite spSquareBase;
	public UISprite spLineBaseV;

	public UILabel icon;
	public UILabel text;

	private Color lastBackGroundColor;
}
