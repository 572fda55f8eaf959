/*
 * Shows a flag for the current language and cycles to the next language when clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIWdLanguageButtonTutorial : MonoBehaviour {

	public Image image;
	private Sprite spFlagIcon;
	public Sprite spanishFlag;
	public Sprite englihFlag;

	void Start ()
	{
		image = GetComponent<Image>();
	}

	/// <summary>
	/// On the first enable, Unity runs this before Start, so it uses the image assigned in the
	/// Inspector.
	/// </summary>
	void OnEnable() 
	{
		UpdateGUI ();
	}

	public void ChangeLanguage ()
	{
		Singleton<ManagerPlayerSettigns>.instance.NextLanguage ();
		UpdateGUI ();
	}

	/// <summary>
	/// Only ES and EN have flags. Any other language leaves the sprite as it is.
	/// </summary>
	private void UpdateGUI ()
	{
		switch (Singleton<ManagerPlayerSettigns>.instance.language) 
		{
			case Languages.ES:
				
				image.sprite = spanishFlag;
				break;
			case Languages.EN:
			
				image.sprite = englihFlag;
				break;
		}
	}

}
