/*
 * Base component for one challenge's saved record. Load builds a player-prefs key from the
 * challenge type name and ID, then reads the completion count and the JSON for three prizes. Score
 * data is left to the subclass's LoadInfo. Save writes the count and the prize JSON under suffixed
 * keys, then calls SaveInfo so the subclass stores its score under the bare key. When no prize
 * JSON is stored, prizes are drawn through ThimblerigUtil and saved, and the instance that
 * ManagerChallenge finds for the same key is reloaded.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class ChallengeInfo : MonoBehaviour 
{
    public string playerPrefsKey;
	public int challengeID;
	public ChallengeType challengeType;
	public string challengeLocalizationKey;
	public string challengeInfoLocalizationKey;
	public string challengeAuxName;
	public bool completed;
	public int completedCount;
	public bool leaderboards;
	public SlotsThimblerigChallenge slotsThimblerig = new SlotsThimblerigChallenge();
	public string challengeScene;
    public int cluster;

	public abstract void LoadInfo ();
	public abstract void SaveInfo ();

	public virtual string GetChallengeScore (){
		return "0";
	}

	public void Load (bool isDebug = false)
    {

		if (isDebug) {
			cluster = 1;
		} else {
			// Outside debug, the cluster comes from the economy challenge DAO; debug fixes it at
			// 1.
			cluster = Singleton<EconomyManager>.instance.challengeDAO.GetClusterByChallenge (challengeID);
		}
        // For example, type Radar and ID 7 give "Radar_7". The count, prize and score entries all
        // hang off this key, so it must be set before any of them is read.
        playerPrefsKey = System.Enum.GetName(typeof(ChallengeType), challengeType) + "_" + challengeID ;

		int counter = 0;
		// A missing or unparsable count falls back to 0.
		if (!int.TryParse (Singleton<ManagerPlayerPrefs>.instance.GetString(playerPrefsKey + "_COUNTS", "0"), out counter)) {
			counter = 0;
		}
		completedCount = counter;
		string jsonSlots = Singleton<ManagerPlayerPrefs>.instance.GetString (playerPrefsKey + "_SLOTS", string.Empty);
		// An empty string or "{ }" counts as no stored prizes.
		if (jsonSlots != string.Empty && jsonSlots != "{ }") {
			JsonUtility.FromJsonOverwrite (jsonSlots, slotsThimblerig);
		} else {
			// LoadInfo runs first because AssignSlotsThimblerig calls Save. SaveInfo inside Save
			// serializes the subclass score, so that score has to be loaded before it is written
			// back.
			LoadInfo ();
			AssignSlotsThimblerig ();
		}

        // LoadInfo runs again on both paths, so the score fields match what is stored once the
        // prizes are settled.
        LoadInfo();
	}

	public void Save (){
		Singleton<ManagerPlayerPrefs>.instance.SetString   (playerPrefsKey + "_COUNTS", completedCount + string.Empty);
		Singleton<ManagerPlayerPrefs>.instance.SetString (playerPrefsKey + "_SLOTS", JsonUtility.ToJson(slotsThimblerig));
		SaveInfo();
	}

	public void AssignSlotsThimblerig(){
		slotsThimblerig = new SlotsThimblerigChallenge ();
		// Indexing 0 to 2 throws if fewer than three prizes come back. Passing true here and false
		// in ReloadSlotsOnWin is the only difference between the two draws.
		List<RoulettePrize> prizes =  ThimblerigUtil.GetPrizes (challengeID, true);
		slotsThimblerig.Load (prizes[0], prizes[1], prizes[2]);
		Save ();

		// Save has already written the prize JSON, so the nested Load takes the stored-prizes
		// branch and does not return here.
		ChallengeInfo instance = Singleton<ManagerChallenge>.instance.FindChallengeInfoInstance (playerPrefsKey);
		instance.Load ();
	}

	public void ReloadSlotsOnWin (){
		List<RoulettePrize> prizes =  ThimblerigUtil.GetPrizes (challengeID, false);
		slotsThimblerig.Load (prizes[0], prizes[1], prizes[2]);
		Save ();

		ChallengeInfo instance = Singleton<ManagerChallenge>.instance.FindChallengeInfoInstance (playerPrefsKey);
		instance.Load ();
	}

	public void ClearSlotsThimblerig (){
		slotsThimblerig = new SlotsThimblerigChallenge ();
		Save ();
	}

	/// <summary>
	/// Only the in-memory fields are cleared; nothing is persisted until Save.
	/// </summary>
	public void Reset(){
		completedCount = 0;
		completed = false;
	}

	/// <summary>
	/// Equality is by challengeID alone; info must not be null.
	/// </summary>
	public bool Equals(ChallengeInfo info){
		return challengeID == info.challengeID;
	}
}
