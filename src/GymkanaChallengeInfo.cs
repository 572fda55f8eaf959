/*
 * Gymkhana record: keeps the best score as JSON under the bare prefs key and holds the configured
 * minimum points and time limit. UpdateScore replaces the stored score only when total points
 * rise. Whenever a run reaches the minimum, it marks the challenge complete, increments the count
 * and saves.
 */
using UnityEngine;
using System;

[Serializable]
public class GymkhanaConfigurationChallengeInfo
{
	public float minimunPoints;
	public float timeLimit;
}

public class GymkhanaChallengeInfo : ChallengeInfo 
{
	public ScoreGymkhanaChallengeInfo scoreInfo;
	public GymkhanaConfigurationChallengeInfo configurationInfo;
	
	/// <summary>
	/// Setting the type here makes the base Load build a key prefixed with this type's enum name.
	/// </summary>
	public GymkhanaChallengeInfo(){
		challengeType = ChallengeType.Gymkhana;
	}

    public override void LoadInfo()
	{	
		string jsonString = Singleton<ManagerPlayerPrefs>.instance.GetString (playerPrefsKey, string.Empty);
		// Deserializing into a fresh object means no field of the previous score survives a
		// reload.
		if (jsonString != string.Empty && jsonString !=  "{ }") {
			ScoreGymkhanaChallengeInfo auxInfo = new ScoreGymkhanaChallengeInfo ();
			//Compatibilidad con anterior save
			JsonUtility.FromJsonOverwrite (jsonString, auxInfo);
			scoreInfo = auxInfo;
			completed = scoreInfo.completed;
		} else {
			scoreInfo = new ScoreGymkhanaChallengeInfo ();
			completed = false;
		}
	}

	public override void SaveInfo ()
	{
		// The base completed flag is kept in step with the score's own flag before writing.
		completed = scoreInfo.completed;
		Singleton<ManagerPlayerPrefs>.instance.SetString (playerPrefsKey, JsonUtility.ToJson(scoreInfo));
	}

	public bool CheckScore (ScoreGymkhanaChallengeInfo newscore)
	{
		// The comparison is strict, so a tie keeps the older score.
		if (newscore.totalPoints > scoreInfo.totalPoints) {
			return true;
		}
		return false;
	}
	public bool CheckComplete(ScoreGymkhanaChallengeInfo newscore)
	{
		if (newscore.totalPoints >= configurationInfo.minimunPoints) {
			return true;
		}
		return false;
	}
	public bool UpdateScore(ScoreGymkhanaChallengeInfo newscore){
		bool resultCheckScore = false;
		bool resultCheckComplete = false;
		resultCheckScore = CheckScore(newscore);
		if (resultCheckScore) {
			// The new score is stored by reference, not copied.
			scoreInfo = newscore;
		}
		resultCheckComplete =  CheckComplete (newscore);
		if (resultCheckComplete) {
			// If the run completes without beating the old score, the flag is set on the kept
			// older score. A run that falls short returns false without saving, even when it
			// improved the score, so that improvement stays in memory only.
			scoreInfo.completed = completed = resultCheckComplete;
			completedCount ++;
			Save();
			return true;
		} 
		return false; 	
	}
	public override string GetChallengeScore ()
	{
		float points = scoreInfo.totalPoints;
		if(points != 0){
			// For example, 12345 formats as "12,345" using the GUIUtils culture; a zero score
			// shows "--".
			return points.ToString("N0", Singleton<GUIUtils>.instance.ci);
		}
		return "--";
	}
}
