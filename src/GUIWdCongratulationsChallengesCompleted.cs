/*
 * Congratulations window that just hides itself when Continue is called.
 */
using UnityEngine;

public class GUIWdCongratulationsChallengesCompleted : MonoBehaviour 
{
	public void Continue ()
	{
		gameObject.SetActive (false);
	}
}
