/*
 * Search record: loads and saves the best ScoreSearchChallengeInfo as JSON under the bare prefs
 * key and compares runs by points. UpdateScore keeps a run only if its points are strictly higher.
 * If the run reaches the configured minimum, it marks completion, increments completedCount and
 * calls Save, which also rewrites the count and prize keys.
 */
using UnityEngine;

//This is the prefs class for the challenge
public class SearchChallengeInfo : ChallengeInfo
{
	public ScoreSearchChallengeInfo scoreInfo;
	public SearchConfigurationChallengeInfo configurationInfo;

	public SearchChallengeInfo (){
		challengeType = ChallengeType.Search;
	}
	public override void LoadInfo()
	{	
		// An empty entry or "{ }" means nothing is stored, so a fresh score is used.
		string jsonString = Singleton<ManagerPlayerPrefs>.instance.GetString(playerPrefsKey, string.Empty);
		if (jsonString != string.Empty && jsonString !=  "{ }") {
			ScoreSearchChallengeInfo auxInfo = new ScoreSearchChallengeInfo ();
			//Compatibilidad con anterior save
			JsonUtility.FromJsonOverwrite (jsonString, auxInfo);
			scoreInfo = auxInfo;
			completed = auxInfo.completed;
		} else {
			scoreInfo = new ScoreSearchChallengeInfo ();
			completed = false;
		}
	}
	
	public override void SaveInfo ()
	{
		//Information need to check the quota
		completed = scoreInfo.completed;
        Singleton<ManagerPlayerPrefs>.instance.SetString(playerPrefsKey, JsonUtility.ToJson(scoreInfo)); 
	}

	public bool CheckComplete(ScoreSearchChallengeInfo newScore)
	{
		// Unlike the other challenge types, this also sets completed on the score passed in, which
		// matters if that object is then kept as the record.
		if(newScore.points >= configurationInfo.minimunPoints)
		{
			newScore.completed = true;
			return true;
		}
		return false;
	}
	public bool CheckScore (ScoreSearchChallengeInfo newscore)
	{
		// The comparison is strict, so equal points keep the old record.
		if(newscore.points > scoreInfo.points)
			//Checks score ok, it's beter
		{
			return true;
		}
		return false;
	}

	public bool UpdateScore(ScoreSearchChallengeInfo newScore){
		bool resultCheckScore = false;
		bool resultCheckComplete = false;
		resultCheckScore = CheckScore(newScore);
		if (resultCheckScore) {
			scoreInfo = newScore;
		}
		resultCheckComplete =  CheckComplete (newScore);
		if (resultCheckComplete) {
			// If the run completes without beating the record, the flag is set on the older record
			// that is kept.
			scoreInfo.completed = completed = resultCheckComplete;
			completedCount ++;
			Save ();
			return true;
			
		} 
		return false;  
	}
	public override string GetChallengeScore ()
	{

		float score = scoreInfo.points;
		if(score != 0){
			// Points are shown with group separators in the GUIUtils culture; zero shows "--".
			return score.ToString("N0", Singleton<GUIUtils>.instance.ci);
		}
		return "--";
	}
}
