/*
 * Colors the leaderboards button by login state and opens the leaderboard UI after a successful
 * login. Its colors are refreshed on enable, on every application pause or resume, and by the
 * cloud-saving widget after a login attempt.
 */
using UnityEngine;

public class GUIWdPlayerSettingsLeaderboards : MonoBehaviour
{
	//-------------------------------------------------------------------------------------------
	[Header("Fondo")]
	//-------------------------------------------------------------------------------------------
	public UISprite spBakcground;
	public UISprite spBakcgroundBorde;
	//-------------------------------------------------------------------------------------------

	void OnEnable()
	{
		RefreshUser();
	}

	//-------------------------------------------------------------------------------------------
	public void DrawCloudConnected()
	{
		spBakcground.color = GUIUtils.instance.VerdeAguaClaro;
		spBakcgroundBorde.color = GUIUtils.instance.VerdeAguaOscuro; 
	}
	//-------------------------------------------------------------------------------------------
	public void DrawClickToConnect()
	{
		spBakcground.color = GUIUtils.instance.GrisDeseleccionado;
		spBakcgroundBorde.color = GUIUtils.instance.GrisOscuro; 
	}
	//-------------------------------------------------------------------------------------------
	public void ShowLedearBoards()
	{
		ManagerSocial.instance.Login(LoginCallBack);
	}

	void LoginCallBack(bool success)
	{
		// On failure nothing is shown and the colors stay as they were.
		if (success) 
		{
			ManagerSocial.instance.ShowLeaderboardUI();
		}
	}
	//-------------------------------------------------------------------------------------------
	void OnApplicationPause(bool pause)
	{
		// The pause flag is ignored, so the state is read both when pausing and when resuming.
		RefreshUser();
	}
	//-------------------------------------------------------------------------------------------
	void RefreshUser()
	{
		if(ManagerSocial.instance.PlayerId() == string.Empty)
		{
			DrawClickToConnect();
		}
		else
		{
			DrawCloudConnected();
		}
	}
}
