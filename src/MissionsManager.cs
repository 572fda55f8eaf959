/*
 * Owns the mission catalog and three mission slots. Init flattens the per-type lists into one pool
 * and then loads the slots, which all get the manager before any of them loads; the recorder is
 * initialised after them. New missions are drawn at random from the pool for a slot. Skipping or
 * resetting a slot swaps its mission while keeping the recorder's active set in step. A completed
 * slot refreshes the top bar notice that a mission can be claimed.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionsManager : Singleton <MissionsManager>
{
	/// <summary>
	/// Search space for slot selection, id lookup and the test method; the typed lists below reach
	/// it only through Init.
	/// </summary>
	public List<Mission> missionPool;
	public List<MissionDriveDistance> drivenDistanceMissions;
	public List<MissionDriftDistance> driftDistanceMissions;
	public List<MissionPhotoCount> photoCounterMissions;
	public List<MissionJumpTotalTime> jumpTimeMissions;
	public List<MissionJumpTimeAtOnce> jumpTimeAtOnceMissions;
	public List<MissionJumpCount> jumpCountMissions;
	public List<MissionCustomizeCar> customizeCarMissions;
	public List<MissionDestroyObject> destroyLampPost;
	public List<MissionScratchCount> scratchCounter;
	public List<MissionJumpTruck> jumpTruckMissions;
	public List<MissionJumpDoughnut> jumpDoughnutMissions;
	public List<MissionJumpTubePlatform> jumpTubePlatformMissions;
	public List<MissionSpeedLimitTime> speedLimitTimeMissions;
	public List<MissionCompleteChallengeCount> completeChallengeCountMissions;
	public List<MissionBullEyeCount> bullEyeCountMissions;
	public List<MissionBullEyeRewardCount> bullEyeRewardCountMissions;
	public List<MissionBurnoutTimeAtOnce> burnoutTimeAtOnceMissions;

	public MissionRecorder missionRecorder;

	public MissionSlot slot1;
	public MissionSlot slot2;
	public MissionSlot slot3;

	void OnEnable()
	{
		AutoLoad.OnAutoLoadSignal += Load;
		MissionSlot.OnMissionSlotComplete += MissionCompleted;
	}
	
	void OnDisable()
	{
		AutoLoad.OnAutoLoadSignal -= Load;
		MissionSlot.OnMissionSlotComplete -= MissionCompleted;
	}

	void Load ()
	{
		slot1.Init (this);
		slot2.Init (this);
		slot3.Init (this);
		slot1.Load ();
		slot2.Load ();
		slot3.Load ();
		missionRecorder.Init(this);

	}

	void Save ()
	{
		slot1.Save ();
		slot2.Save ();
		slot3.Save ();
	}

	public void Init ()
	{
		// A fresh list on each call, so running Init again rebuilds the pool rather than adding
		// duplicates. The loop order sets pool order, which decides which mission GetMissionById
		// finds first.
		missionPool = new List<Mission> ();

		for (int i = 0, length = drivenDistanceMissions.Count; i < length; i++) 
		{
			missionPool.Add (drivenDistanceMissions [i]);
		}
		for (int i = 0, length = driftDistanceMissions.Count; i < length; i++) 
		{
			missionPool.Add (driftDistanceMissions [i]);
		}
		for (int i = 0, length = photoCounterMissions.Count; i < length; i++) 
		{
			missionPool.Add (photoCounterMissions [i]);
		}
		for (int i = 0, length = jumpTimeMissions.Count; i < length; i++) 
		{
			missionPool.Add (jumpTimeMissions [i]);
		}
		for (int i = 0, length = jumpTimeAtOnceMissions.Count; i < length; i++) 
		{
			missionPool.Add (jumpTimeAtOnceMissions [i]);
		}
		for (int i = 0, length = jumpCountMissions.Count; i < length; i++) 
		{
			missionPool.Add (jumpCountMissions [i]);
		}
		for (int i = 0, length = customizeCarMissions.Count; i < length; i++) 
		{
			missionPool.Add (customizeCarMissions [i]);
		}
		for (int i = 0, length = destroyLampPost.Count; i < length; i++) 
		{
			missionPool.Add (destroyLampPost [i]);
		}
		for (int i = 0, length = scratchCounter.Count; i < length; i++) 
		{
			missionPool.Add (scratchCounter [i]);
		}
		for (int i = 0, length = jumpTruckMissions.Count; i < length; i++)
		{
			missionPool.Add (jumpTruckMissions [i]);
		}
		for (int i = 0, length = jumpDoughnutMissions.Count; i < length; i++)
		{
			missionPool.Add (jumpDoughnutMissions [i]);
		}
		for (int i = 0, length = jumpTubePlatformMissions.Count; i < length; i++)
		{
			missionPool.Add (jumpTubePlatformMissions [i]);
		}
		for (int i = 0, length = speedLimitTimeMissions.Count; i < length; i++)
		{
			missionPool.Add (speedLimitTimeMissions [i]);
		}
		for (int i = 0, length = completeChallengeCountMissions.Count; i < length; i++)
		{
			missionPool.Add (completeChallengeCountMissions [i]);
		}
		for (int i = 0, length = bullEyeCountMissions.Count; i < length; i++)
		{
			missionPool.Add (bullEyeCountMissions [i]);
		}
		for (int i = 0, length = bullEyeRewardCountMissions.Count; i < length; i++)
		{
			missionPool.Add (bullEyeRewardCountMissions [i]);
		}
		for (int i = 0, length = burnoutTimeAtOnceMissions.Count; i < length; i++)
		{
			missionPool.Add (burnoutTimeAtOnceMissions [i]);
		}

		Load ();
	}

	public void AddMissionsToMissionRecorder()
	{
		// Skipped when the recorder is missing or destroyed.
		if(missionRecorder)
		{
			missionRecorder.AddActiveMission(slot1.mission);
			missionRecorder.AddActiveMission(slot2.mission);
			missionRecorder.AddActiveMission(slot3.mission);
		}
	}

	public Mission GetNewMissionForSlot(MissionSlot slot, bool isDefault = false)
	{
		List<Mission> availablesMission;
		
		// A candidate needs each slotAssign component at least the slot's SlotID component, a type
		// unlike the mission in any of the three slots, and UNASSIGNED state. With SlotID (0,1,0),
		// slotAssign (1,1,0) passes and (1,0,1) fails on y.
		availablesMission = missionPool.FindAll (delegate(Mission m) {
			return m.missionData.slotAssign.x >= slot.SlotID.x &&
				m.missionData.slotAssign.y >= slot.SlotID.y &&
				m.missionData.slotAssign.z >= slot.SlotID.z &&
				(slot1.mission == null || (slot1.mission != null && m.GetType() != slot1.mission.GetType())) &&
				(slot2.mission == null || (slot2.mission != null && m.GetType() != slot2.mission.GetType())) &&
				(slot3.mission == null || (slot3.mission != null && m.GetType() != slot3.mission.GetType())) &&
				m.missionDataPrefs.state == MissionState.UNASSIGNED;
		});

		// With no candidate, the whole pool is used, ignoring slot, type and state rules, so a
		// mission already in a slot can be returned. The pool must not be empty.
		if (availablesMission == null || availablesMission.Count == 0)
		{
			availablesMission = missionPool;
		}

		// The integer Random.Range excludes its upper bound, so any index from 0 to Count-1 can be
		// chosen.
		Mission result = availablesMission[Random.Range(0, availablesMission.Count)];
		
		// The state is written on the pooled mission itself: a default pick starts IN_PROGRESS,
		// and any other is WAITING.
		if (isDefault)
		{
			result.missionDataPrefs.state = MissionState.IN_PROGRESS;
		}
		else 
		{
			result.missionDataPrefs.state = MissionState.WAITING;
		}
		return result;
	}

	public void MissionCompleted(MissionSlot slot)
	{
		// The notice shows only while some slot holds a COMPLETED mission, and only when a top bar
		// exists.
		if(GUIWdTopBar.instance)
		{
			NGUITools.SetActive(GUIWdTopBar.instance.wdMissionsNotification.gameObject, MissionReadyToClaim());
		}
	}

	public void MissionSkip(MissionSlot slot)
	{
		// The old mission leaves the recorder before the slot changes and the new one joins after,
		// so the recorder tracks the slot's current mission.
		missionRecorder.RemoveActiveMission(slot.mission);

		slot.AssignMission(GetNewMissionForSlot(slot), false);

		missionRecorder.AddActiveMission(slot.mission);
	}

	public void MissionResetPlayerTooMuchTimeNotPlaying(MissionSlot slot)
	{
		missionRecorder.RemoveActiveMission(slot.mission);
		
		// Unlike a skip, the replacement starts IN_PROGRESS and AssignMission receives true.
		slot.AssignMission(GetNewMissionForSlot(slot, true), true);

		missionRecorder.AddActiveMission(slot.mission);
	}

	public Mission GetMissionById(int id)
	{
		// First mission in pool order with that id, or null.
		return missionPool.Find (delegate(Mission m) {
			return m.missionData.id == id;
		});
	}

	public bool MissionReadyToClaim()
	{
		// An empty slot makes the answer false even when another slot is COMPLETED.
		if( slot1.mission == null ||  slot2.mission == null || slot3.mission == null)
		{
			return false;
		}
		return (slot1.mission.missionDataPrefs.state == MissionState.COMPLETED ||
		    slot2.mission.missionDataPrefs.state == MissionState.COMPLETED ||
		    slot3.mission.missionDataPrefs.state == MissionState.COMPLETED);
	}

	//methods only for testing porpourse
	public void TestUpdateMissionSlot(MissionType type, int slot)
	{
		List<Mission> availablesMission;
		
		// This ignores slot rules and mission state and changes no state. No mission of that type,
		// or a slot number other than 1 to 3, does nothing.
		availablesMission = missionPool.FindAll (delegate(Mission m) {
			return m.missionData.mission == type;
		});

		if(availablesMission.Count > 0)
		{
			Mission mission = availablesMission[VelriTro.Range(0, availablesMission.Count)];
			switch(slot)
			{
			case 1:
				// Remove, assign, add, then MissionTimeIn, in the same order as a skip.
				missionRecorder.RemoveActiveMission(slot1.mission);
				slot1.AssignMission(mission);
				missionRecorder.AddActiveMission(slot1.mission);
				slot1.MissionTimeIn();
				break;
			case 2:
				missionRecorder.RemoveActiveMission(slot2.mission);
				slot2.AssignMission(mission);
				missionRecorder.AddActiveMission(slot2.mission);
				slot2.MissionTimeIn();
				break;
			case 3:
				missionRecorder.RemoveActiveMission(slot3.mission);
				slot3.AssignMission(mission);
				missionRecorder.AddActiveMission(slot3.mission);
				slot3.MissionTimeIn();
				break;
			}
		}
	}
}
