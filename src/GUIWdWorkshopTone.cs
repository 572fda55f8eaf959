/*
 * One tone button in the workshop tone grid. It shows the tone's localized name and relabels it
 * whenever the language changes. Refresh paints it in the highlight colors when the given tone has
 * the same nameTone, and black when the tone differs or is null.
 */
using UnityEngine;

public class GUIWdWorkshopTone : MonoBehaviour 
{
	public UISprite spToneButtonBackground;
	public UISprite spToneButtonBar;
	public UILabel lblName;
	private ColorToneInfo tone;

	#region Unity Events
	private void OnEnable()
	{
		Localization.onLocalize  += Localize;
	}
	
	private void OnDisable()
	{
		Localization.onLocalize  -= Localize;
	}
	#endregion
	
	private void Localize()
	{
		lblName.text = Localization.Get(tone.nameTone);
	}
	
	public void Inicialice(ColorToneInfo tone)
	{
		this.tone = tone;
		lblName.text = Localization.Get(tone.nameTone);  
		
	}

	public void Refresh(ColorToneInfo tone)
	{
		if(tone == null || this.tone.nameTone != tone.nameTone)
		{
			spToneButtonBackground.color = Singleton<GUIUtils>.instance.Negro;
			spToneButtonBar.color = Singleton<GUIUtils>.instance.Negro;
		}
		else
		{
			spToneButtonBackground.color = Singleton<GUIUtils>.instance.RojoPrincipal;
			spToneButtonBar.color = Singleton<GUIUtils>.instance.RojoReborde;
		}
	}
}
