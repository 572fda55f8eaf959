/*
 * Raises the static OnResetGame callback each time this component is enabled, if a listener is
 * registered.
 */
using UnityEngine;

public class ResetScene : MonoBehaviour 
{

	#region Vars
	public delegate void ResetGameCallBack();
	public static ResetGameCallBack OnResetGame;
	#endregion
	
	#region NotMonobehaviourCallback
	private void OnEnable()
	{
		if ( OnResetGame != null )
		{
			OnResetGame();
		}	
	}
    #endregion
}
