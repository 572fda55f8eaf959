/*
 * Window whose OK button runs an action that the caller supplies through SetButtonFunction.
 */
using UnityEngine;

public class GUIWdFirstCarBought : MonoBehaviour {

	public GenericButton okButton;

	public void SetButtonFunction(GenericButton.ButtonFunctionDelegate buttonFunction)
	{
		okButton.SetButtonFunction(buttonFunction);
	}
}
