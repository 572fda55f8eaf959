using UnityEngine;

/// <summary>
/// A button whose click runs whatever function was last given to it.
/// </summary>
public class GenericButton : MonoBehaviour {
	public delegate void ButtonFunctionDelegate();

	ButtonFunctionDelegate buttonFunction;

	public void SetButtonFunction(ButtonFunctionDelegate buttonFunction)
	{
		this.buttonFunction = buttonFunction;
	}

	void OnClick()
	{
		if (buttonFunction != null) buttonFunction();
	}
}
