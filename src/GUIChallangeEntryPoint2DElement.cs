using UnityEngine;

// Label over a world challenge marker: challenge icon, name and best score.
public class GUIChallangeEntryPoint2DElement : MonoBehaviour
{
	public UILabel icChallenge;
	public UILabel lbChallengeName;
	public UILabel lbBestScore;

	public void SetElementUI(ChallengeInfo chInfo)
	{
		icChallenge.text = Singleton<GUIUtils>.instance.GetChallengeIconFromChallengeType(chInfo.challengeType);
		lbChallengeName.text = Localization.Get(chInfo.challengeLocalizationKey);
		if (lbBestScore != null)
			lbBestScore.text = chInfo.GetChallengeScore();
	}
}
