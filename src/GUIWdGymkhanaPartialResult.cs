/*
 * Shows one skill's value as plain text in a result label.
 */
using UnityEngine;

public class GUIWdGymkhanaPartialResult : MonoBehaviour {

	public UILabel value;

	public void SetSkillValue(float val)
	{
		value.text = val.ToString ();
	}

}
