/*
 * On click, moves the player settings to the next language. It then shows that language's flag and
 * sets NGUI Localization to it, both by the enum value's name.
 */
using CalsaNix.Settings;
using UnityEngine;

public class GUIWdLanguageButton : MonoBehaviour {
	public UISprite spFlagIcon;

	void OnEnable () {
		UpdateGUI();
	}
	
	public void OnClick () {
		Singleton<ManagerPlayerSettigns> .instance.NextLanguage();
		UpdateGUI();
	}
	
	private void UpdateGUI () {
		// Flag sprites are looked up by the enum name, so each language needs a sprite with
		// exactly that name.
		spFlagIcon.spriteName = Singleton<ManagerPlayerSettigns> .instance.language.ToString();
		Localization.language = Singleton<ManagerPlayerSettigns> .instance.language.ToString();
	}
}
