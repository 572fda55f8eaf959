/*
 * Radar record: stores the best run (time, checkpoints, average speed) as JSON under the bare
 * prefs key. Completion is judged against a configured minimum average speed. UpdateScore keeps a
 * new run only when its average speed is strictly higher. It counts and saves a completion
 * whenever the run meets the minimum.
 */
using UnityEngine;

public class RadarChallengeInfo : ChallengeInfo
{
    public ScoreRadarChallengeInfo scoreInfo;
	public RadarConfigurationChallengeInfo configurationInfo;

    /// <summary>
    /// Sets the type whose enum name prefixes the prefs key in the base Load.
    /// </summary>
    public RadarChallengeInfo(){
		challengeType = ChallengeType.Radar;
	}

	public override  void LoadInfo()
	{	
		string jsonString = Singleton<ManagerPlayerPrefs>.instance.GetString(playerPrefsKey, string.Empty);
		// Deserializing into a fresh object keeps fields of an older score from leaking in.
		if (jsonString != string.Empty && jsonString !=  "{ }") {	
			ScoreRadarChallengeInfo auxInfo = new ScoreRadarChallengeInfo ();
			//Compatibilidad con anterior save
			JsonUtility.FromJsonOverwrite (jsonString, auxInfo);
			scoreInfo = auxInfo;
			completed = scoreInfo.completed;
		} else {
			scoreInfo = new ScoreRadarChallengeInfo();
			completed = false;
		}
	}

	public override void SaveInfo ()
	{
		completed = scoreInfo.completed;
        Singleton<ManagerPlayerPrefs>.instance.SetString(playerPrefsKey, JsonUtility.ToJson(scoreInfo)); 
	}

	public bool CheckComplete(ScoreRadarChallengeInfo newScore)
	{
		// The check is inclusive: with a minimum of 25, an average of exactly 25 completes.
		if (newScore.averageSpeed >= configurationInfo.minimunAverageSpeed) {
			return true;
		}
		return false;
	}
	public bool CheckScore (ScoreRadarChallengeInfo newscore)
	{
		if (newscore.averageSpeed > scoreInfo.averageSpeed) {
			return true;
		}
		return false;
	}

	public bool UpdateScore(ScoreRadarChallengeInfo newScore){
		bool resultCheckScore = false;
		bool resultCheckComplete = false;
		resultCheckScore = CheckScore(newScore);
		if (resultCheckScore) {
			scoreInfo = newScore;
		}
		resultCheckComplete =  CheckComplete (newScore);
		if (resultCheckComplete) {
			// When the run completes but did not beat the record, the completed flag lands on the
			// kept older record.
			scoreInfo.completed = completed = resultCheckComplete;
			completedCount ++;
			Save();
			return true;
		} 
		return false;  
	}
	public override string GetChallengeScore ()
	{
		// The value read here is the average speed, converted to the current display units; zero
		// shows "--".
		float time = scoreInfo.averageSpeed;
		if(time != 0){	
			string currentSpeed;
			currentSpeed =  Converter.MSToCurrentUnits(time, true);
			
			return currentSpeed;
		}
		return "--";
	}
}
