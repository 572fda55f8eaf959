/*
 * Shows the cloud-saving status and lets the player log in to the social service. RefreshUser
 * redraws the widget on enable and whenever the language changes, treating a non-empty player id
 * as connected. A login result also recolors the linked leaderboards widget, so both widgets
 * switch state together.
 */
using UnityEngine;

public class GUIWdPlayerSettingsCloudSystem : MonoBehaviour
{
	//-------------------------------------------------------------------------------------------
	[Header("Fondo")]
	//-------------------------------------------------------------------------------------------
	public UILabel spIcon;
	public UISprite spBakcground;
	public UISprite spBakcgroundBorde;
	//-------------------------------------------------------------------------------------------
	[Header("Texto")]
	//-------------------------------------------------------------------------------------------
	public UILabel lbText;
	//-------------------------------------------------------------------------------------------
	public GUIWdPlayerSettingsLeaderboards guiWdPlayerSettingsLeaderboards;
	//-------------------------------------------------------------------------------------------
	void OnEnable()
	{
		Localization.onLocalize += RefreshUser;
		RefreshUser();
	}
	
	void OnDisable()
	{
		Localization.onLocalize -= RefreshUser;

	}

	//-------------------------------------------------------------------------------------------
	void DrawCloudConnected()
	{
		lbText.color = GUIUtils.instance.Negro;
		lbText.text = Localization.Get("cloud_saving_activated");
		spIcon.color = GUIUtils.instance.Negro;
		spBakcground.color = GUIUtils.instance.VerdeAguaClaro;
		spBakcgroundBorde.color = GUIUtils.instance.VerdeAguaOscuro; 
	}
	//-------------------------------------------------------------------------------------------
	void DrawClickToConnect()
	{
		lbText.color = GUIUtils.instance.Blanco;
		lbText.text = Localization.Get("cloud_saving_not_activated");
		spIcon.color = GUIUtils.instance.Negro;
		spBakcground.color = GUIUtils.instance.GrisDeseleccionado;
		spBakcgroundBorde.color = GUIUtils.instance.GrisOscuro; 
	}
	//-------------------------------------------------------------------------------------------
	public void ConnectToCloudSystem()
	{
		// The result arrives in LoginCallBack.
		ManagerSocial.instance.Login (LoginCallBack);
	}

	void LoginCallBack(bool success)
	{
		if (success) 
		{
			// A successful login clears disableCloudByConflictUser before both widgets draw as
			// connected; a failed one draws both as not connected.
			ManagerPlayerPrefs.instance.disableCloudByConflictUser = false;
			DrawCloudConnected();
			guiWdPlayerSettingsLeaderboards.DrawCloudConnected();
		}
		else 
		{
			DrawClickToConnect();
			guiWdPlayerSettingsLeaderboards.DrawClickToConnect();
		}
	}	
	//-------------------------------------------------------------------------------------------
	void OnApplicationPause(bool pause)
	{
	}
	//-------------------------------------------------------------------------------------------
	void RefreshUser()
	{
		// An empty player id counts as not logged in, and a changed language redraws the text
		// through the onLocalize subscription.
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
