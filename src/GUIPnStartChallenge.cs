/*
 * Fills a challenge intro panel with the localized title, description and type icon each time it
 * is enabled, and forwards a start request to the challenge UI.
 */
using UnityEngine;

public class GUIPnStartChallenge : MonoBehaviour {

	public Gui_Challenge challenge;
	public UILabel lbChallengeTitle;
	public UILabel lbChallengeInfo;
	public UILabel icChallenge;
	[HideInInspector]
	public ChallengeInfo challengeInfo;

	void OnEnable()
	{
		// challengeInfo is hidden in the inspector, so code must assign it before the panel is
		// enabled. The title joins two localized strings with " - ".
		lbChallengeTitle.text = Localization.Get (challengeInfo.challengeLocalizationKey) + " - " + Localization.Get(challengeInfo.challengeAuxName);
		lbChallengeInfo.text = Localization.Get (challengeInfo.challengeInfoLocalizationKey);
		// The icon is a label whose text GUIUtils picks from the challenge type.
		icChallenge.text = Singleton<GUIUtils>.instance.GetChallengeIconFromChallengeType (challengeInfo.challengeType);

	}


	public void StartCountDown()
	{
		// Without a linked challenge the button does nothing.
		if(challenge != null)
		{
			challenge.StartCountDown();
		}
	}

}
