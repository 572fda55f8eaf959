/*
 * Sprint record: stores the best ScoreSprintChallengeInfo as JSON under the bare prefs key. Runs
 * are compared by points, and any positive points count as completion. UpdateScore keeps
 * higher-scoring runs, and when a run completes it increments the count and saves. The displayed
 * score is the stored record's time, not its points.
 */
using UnityEngine;

public class SprintChallengeInfo : ChallengeInfo
{
	public ScoreSprintChallengeInfo scoreInfo;
	public SprintConfigurationChallengeInfo configurationInfo;

	 public SprintChallengeInfo()
	{
		challengeType = ChallengeType.Sprint;
	}

	public override void LoadInfo()
	{	
		string jsonString = Singleton<ManagerPlayerPrefs>.instance.GetString(playerPrefsKey, string.Empty);
		// An empty entry or "{ }" means nothing is stored, so a fresh score is used.
		if (jsonString != string.Empty  && jsonString !=  "{ }") {
			ScoreSprintChallengeInfo auxInfo = new ScoreSprintChallengeInfo ();
			//Compatibilidad con anterior save
			JsonUtility.FromJsonOverwrite (jsonString, auxInfo);
			scoreInfo = auxInfo;
			completed = auxInfo.completed;
		} else {
			scoreInfo = new ScoreSprintChallengeInfo ();
			completed = false;
		}
	}

	public override void SaveInfo ()
	{
		//Information need to check the quota
		completed = scoreInfo.completed;
        Singleton<ManagerPlayerPrefs>.instance.SetString(playerPrefsKey, JsonUtility.ToJson(scoreInfo)); 
	}

	public bool CheckComplete(ScoreSprintChallengeInfo newScore)
	{
		// There is no configured threshold: any run with more than zero points completes.
		if(newScore.points > 0)
		{
			return true;
		}
		return false;
	}
	public bool CheckScore (ScoreSprintChallengeInfo newscore)
	{
		// The comparison is strict, so equal points keep the old record.
		if(newscore.points > scoreInfo.points)
			//Checks score ok, it's beter
		{
			return true;
		}
		return false;
	}
	
	public bool UpdateScore(ScoreSprintChallengeInfo newScore){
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
			Save();
			return true;
		} 
		return false;  
	}
	public override string GetChallengeScore ()
	{

		// The stored time is formatted as race time; zero shows "--".
		float time = scoreInfo.time;
		if(time != 0){
			string timeFormat;
			timeFormat =  Converter.SecondsToRaceTime(time, true);

			return timeFormat;
		}
		return "--";
	}
}
