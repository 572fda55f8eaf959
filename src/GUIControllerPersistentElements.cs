/*
 * Holds inspector references to persistent widgets, with player info and progress grouped under
 * one header.
 */
using UnityEngine;

public class GUIControllerPersistentElements : MonoBehaviour {

	public UIWidget wdTutorialFade;
	public UIWidget wdBackButton;

	[Header("pnPlayerProgress")]
	public UIWidget wdPlayerinfo;
	public UIWidget wdProgress;
}
