/*
 * Keeps one combined list of challenge definitions, built from four per-type inspector lists, and
 * answers lookups against it by type and ID, by save key, or by cluster. Load builds the list and
 * loads each entry, running in Start and again on every auto-load signal. Each new game day resets
 * every entry.
 */
using System.Collections.Generic;
using UnityEngine;

public class ManagerChallenge : Singleton<ManagerChallenge> 
{
	[HideInInspector]
	public bool enterAChallenge = false;

	public EntryPointGUILogic startChallengePanel;

	public List<GymkhanaChallengeInfo> gymkhanaChallengeInfo;
	public List<RadarChallengeInfo> radarChallengeInfo;
	public List<SearchChallengeInfo> searchChallengeInfo;
	public List<SprintChallengeInfo> sprintChallengeInfo;

	public List<ChallengeInfo> challenges;

	//DEBUG CHALLENGES
	public bool debugChallenges = false;
	public List<ChallengeInfo> challengesDebug;

	/// <summary>
	/// Subscriptions are paired with the removals in OnDisable so a disabled object gets no day or
	/// load callbacks.
	/// </summary>
	private void OnEnable()
	{
		ManagerTime.OnNewDay += OnNewDay;
		AutoLoad.OnAutoLoadSignal += Load;
	}

	// Loads in Start, after EconomyManager.Start has built challengeDAO, so lookups work before the first auto-load signal.
	private void Start()
	{
		Load();
	}

	private void OnDisable()
	{
		ManagerTime.OnNewDay -= OnNewDay;
		AutoLoad.OnAutoLoadSignal -= Load;
	}

	public ChallengeInfo FindChallengeInfoInstance(ChallengeType ch_type, int challengeID)
	{
		return challenges.Find(delegate(ChallengeInfo x) { 
			return x.challengeType == ch_type && x.challengeID == challengeID; 
		});
	}

	/// <summary>
	/// Returns the first challenge in the given cluster whose save key is among the chronometer's
	/// current challenge IDs, or null if none match.
	/// </summary>
	public ChallengeInfo FindChallengeInfoByCluster(int cluster)
	{	
		List<string> ids = new List<string> ();
		for ( int i = 0, iMax = Singleton<ManagerChallengeChronometer>.instance.managerData.challengeIds.Length; i < iMax; i++ ) 
		{	
			ids.Add (Singleton<ManagerChallengeChronometer>.instance.managerData.challengeIds [i]);
		}

		return challenges.Find (delegate (ChallengeInfo x) { 
				return x.cluster == cluster && ids.Contains(x.playerPrefsKey);
		});	
	}

	public ChallengeInfo FindChallengeInfoInstance(string playerPrefsKey)
	{
		return challenges.Find(delegate(ChallengeInfo x) { 
			return x.playerPrefsKey == playerPrefsKey; 
		});
	}

	private void Load()
	{
		// The combined list is built only when empty, so later loads reuse it. Its order (sprint,
		// gymkhana, radar, search) decides which entry Find returns first.
		if (challenges == null || challenges.Count == 0)
		{
			challenges = new List<ChallengeInfo>();

			foreach(SprintChallengeInfo inf in sprintChallengeInfo)
			{
				challenges.Add(inf);
			}

			foreach(GymkhanaChallengeInfo inf in gymkhanaChallengeInfo)
			{
				challenges.Add(inf);
			}

			foreach(RadarChallengeInfo inf in radarChallengeInfo)
			{
				challenges.Add(inf);
			}

			foreach(SearchChallengeInfo inf in searchChallengeInfo)
			{
				challenges.Add(inf);
			}
		}

		foreach (ChallengeInfo challengeInfo in challenges)
		{
			challengeInfo.Load(false);
		}

		//DEBUG CHALLENGES
		if (debugChallenges)
		{
			foreach (ChallengeInfo challengeInfo in challengesDebug)
			{
				challengeInfo.Load(true);
				challenges.Add(challengeInfo);
			}
		}		
	}	

	private void OnNewDay()
	{
		foreach(ChallengeInfo challengeInfo in challenges)
        {
			challengeInfo.Reset();
        }				
	}	
}
