using UnityEngine;
using System.Collections.Generic;

public delegate void MissionSlotCallBack(MissionSlot slot);

/// <summary>
/// What a slot saves: its mission, the seconds left on its timer and the mission's shared prefs.
/// </summary>
[System.Serializable]
public class MissionSlotData {
	public int 				missionId = -1;
	public double 			timeLeft;
	public MissionDataPrefs missionDataPrefs = new MissionDataPrefs();
}

/// <summary>
/// One of the three mission slots: holds a mission, counts down its wait (WAITING) and play
/// (IN_PROGRESS) time with the internet clock, replaces it on time-out, claim or skip, and saves.
/// The first slot to start also builds the missions from the economy and starts MissionsManager.
/// </summary>
public class MissionSlot : MonoBehaviour, ITimeable {

	public static event MissionSlotCallBack OnMissionSlotComplete;
	public static event MissionSlotCallBack OnMissionSlotTimeOut;

	public Vector3 			SlotID;
	[System.NonSerialized] public Mission mission;
	public MissionSlotData 	data = new MissionSlotData();

	MissionsManager manager;

	private string KEY_PLAYER_PREFS {
		get { return Application.bundleIdentifier + "_MissionSlot_" + SlotNumber; }
	}

	/// <summary>
	/// 1, 2 or 3: the first non-zero component of SlotID.
	/// </summary>
	public int SlotNumber {
		get { return SlotID.x > 0 ? 1 : SlotID.y > 0 ? 2 : 3; }
	}

	void Start () {
		MissionsManager m = Singleton<MissionsManager>.instance;
		if (m != null && (m.missionPool == null || m.missionPool.Count == 0)) {
			LoadMissions (m);
		}
	}

	/// <summary>
	/// Mission bootstrap: one Mission component per economy row, under the manager, then MissionsManager.Init.
	/// </summary>
	static void LoadMissions (MissionsManager m) {
		EconomyManager economy = Singleton<EconomyManager>.instance;
		if (economy == null || economy.missionDAO == null) {
			Debug.LogError ("[MissionSlot] - LoadMissions: the economy is not loaded");
			return;
		}
		MissionDAO dao = economy.missionDAO;
		int count = AddMissions (m, dao, m.drivenDistanceMissions, MissionType.DRIVEN_DISTANCE)
			+ AddMissions (m, dao, m.driftDistanceMissions, MissionType.DRIFT_DISTANCE)
			+ AddMissions (m, dao, m.photoCounterMissions, MissionType.PHOTO_COUNTER)
			+ AddMissions (m, dao, m.jumpTimeMissions, MissionType.JUMP_TIME)
			+ AddMissions (m, dao, m.jumpTimeAtOnceMissions, MissionType.JUMP_TIME_AT_ONCE)
			+ AddMissions (m, dao, m.jumpCountMissions, MissionType.JUMP_COUNT)
			+ AddMissions (m, dao, m.customizeCarMissions, MissionType.CUSTOMIZE_CAR)
			+ AddMissions (m, dao, m.destroyLampPost, MissionType.DESTROY_BREAKABLES)
			+ AddMissions (m, dao, m.scratchCounter, MissionType.SCRATCH_COUNT)
			+ AddMissions (m, dao, m.jumpTruckMissions, MissionType.JUMP_TRUCK)
			+ AddMissions (m, dao, m.jumpDoughnutMissions, MissionType.JUMP_DOUGHNUT)
			+ AddMissions (m, dao, m.jumpTubePlatformMissions, MissionType.JUMP_TUBE_PLATFORM)
			+ AddMissions (m, dao, m.speedLimitTimeMissions, MissionType.SPEED_LIMIT_TIME)
			+ AddMissions (m, dao, m.completeChallengeCountMissions, MissionType.COMPLETE_CHALLENGE_COUNT)
			+ AddMissions (m, dao, m.bullEyeCountMissions, MissionType.BULLEYE_COUNT)
			+ AddMissions (m, dao, m.bullEyeRewardCountMissions, MissionType.BULLEYE_REWARD_COUNT)
			+ AddMissions (m, dao, m.burnoutTimeAtOnceMissions, MissionType.BURNOUT_TIME_AT_ONCE);
		// An empty pool would make every slot's pick throw.
		if (count > 0) {
			m.Init ();
		}
	}

	/// <summary>
	/// Adds the economy's missions of one type that the list lacks; returns how many the list holds.
	/// </summary>
	static int AddMissions<T> (MissionsManager m, MissionDAO dao, List<T> list, MissionType type) where T : Mission {
		MissionData[] datas = dao.GetMissionsDataByType (type);
		for (int i = 0; datas != null && i < datas.Length; i++) {
			MissionData d = datas [i];
			if (list.Exists (x => x.missionData != null && x.missionData.id == d.id)) {
				continue;
			}
			GameObject go = new GameObject (typeof(T).Name + "_" + d.id);
			go.transform.SetParent (m.transform);
			T mission = go.AddComponent<T> ();
			mission.missionData = d;
			mission.missionDataPrefs = new MissionDataPrefs ();
			list.Add (mission);
		}
		return list.Count;
	}

	public void Init (MissionsManager manager) {
		this.manager = manager;
	}

	/// <summary>
	/// Restores the saved mission, or gives the slot a new one that starts IN_PROGRESS.
	/// </summary>
	public void Load () {
		if (manager == null || manager.missionPool == null || manager.missionPool.Count == 0) {
			return;
		}
		// A reload (cloud overwrite) frees the mission held so far.
		if (mission != null) {
			if (manager.missionRecorder) {
				manager.missionRecorder.RemoveActiveMission (mission);
			}
			mission.ResetProgress ();
			mission = null;
		}
		Mission saved = null;
		string json = Singleton<ManagerPlayerPrefs>.instance.GetString (KEY_PLAYER_PREFS, string.Empty);
		if (!string.IsNullOrEmpty (json)) {
			data = JsonUtility.FromJson<MissionSlotData> (json);
			saved = data != null && data.missionDataPrefs != null ? manager.GetMissionById (data.missionId) : null;
		}
		if (saved != null) {
			mission = saved;
			saved.Load (this);
		} else {
			data = new MissionSlotData ();
			AssignMission (manager.GetNewMissionForSlot (this, true), true);
		}
	}

	public void Save () {
		Singleton<ManagerPlayerPrefs>.instance.SetString (KEY_PLAYER_PREFS, JsonUtility.ToJson (data));
	}

	/// <summary>
	/// Puts a mission in the slot: IN_PROGRESS with its play time when isDefault, else WAITING with its wait time.
	/// </summary>
	public void AssignMission (Mission m, bool isDefault = false) {
		mission = m;
		m.AssignSlot (this);
		data.missionId = m.missionData.id;
		data.missionDataPrefs = m.missionDataPrefs;
		data.missionDataPrefs.currentValue = 0;
		data.missionDataPrefs.rewardData = GetReward (m.missionData.rewards);
		if (isDefault) {
			data.missionDataPrefs.state = MissionState.IN_PROGRESS;
			data.timeLeft = m.missionData.timeGame;
		} else {
			data.missionDataPrefs.state = MissionState.WAITING;
			data.timeLeft = m.missionData.timeWait;
		}
		Save ();
	}

	/// <summary>
	/// One reward per number of cars owned: the entry for the player's unlocked-car count.
	/// </summary>
	static Price GetReward (Price[] rewards) {
		if (rewards == null || rewards.Length == 0) {
			return new Price (0, CurrencyType.HARD_CURRENCY);
		}
		int cars = Singleton<ManagerCarInfo>.instance != null ? Singleton<ManagerCarInfo>.instance.GetCars (true).Length : 1;
		return rewards [Mathf.Clamp (cars - 1, 0, rewards.Length - 1)];
	}

	public void MissionCompleted () {
		Save ();
		if (OnMissionSlotComplete != null) {
			OnMissionSlotComplete (this);
		}
	}

	/// <summary>
	/// The wait is over: the mission starts counting progress for its play time.
	/// </summary>
	public void MissionTimeIn () {
		data.missionDataPrefs.state = MissionState.IN_PROGRESS;
		data.timeLeft = mission.missionData.timeGame;
		Save ();
	}

	/// <summary>
	/// The mission leaves the slot (claimed, skipped or timed out) and a new one starts WAITING.
	/// </summary>
	public void MissionTimeOut (Analitycs_MISSION_TYPE result, bool rewardX2) {
		MissionData d = mission.missionData;
		Price reward = data.missionDataPrefs.rewardData;
		Singleton<ManagerAnalitycs>.instance.MissionTimeOut (d.id, d.mission, d.targetValue, SlotNumber, result, reward != null ? reward.amount : 0, rewardX2);
		mission.ResetProgress ();
		manager.MissionSkip (this);
		if (OnMissionSlotTimeOut != null) {
			OnMissionSlotTimeOut (this);
		}
	}

	/// <summary>
	/// Runs the clock; a COMPLETED mission waits for its claim. Time away longer than a whole
	/// wait after a time-out gives a fresh mission already IN_PROGRESS.
	/// </summary>
	public void AddTime (double timeAmount) {
		if (mission == null || manager == null) {
			return;
		}
		MissionState state = data.missionDataPrefs.state;
		if (state != MissionState.WAITING && state != MissionState.IN_PROGRESS) {
			return;
		}
		data.timeLeft -= timeAmount;
		if (data.timeLeft > 0) {
			Save ();
			return;
		}
		double over = -data.timeLeft;
		if (state == MissionState.WAITING) {
			MissionTimeIn ();
			if (over > 0) {
				AddTime (over);
			}
			return;
		}
		MissionTimeOut (Analitycs_MISSION_TYPE.TIME_OUT, false);
		if (over >= data.timeLeft && over > 0) {
			mission.ResetProgress ();
			manager.MissionResetPlayerTooMuchTimeNotPlaying (this);
		} else if (over > 0) {
			data.timeLeft -= over;
			Save ();
		}
	}

	public string GetTime () {
		if (data.missionDataPrefs.state == MissionState.COMPLETED) {
			return string.Empty;
		}
		return Converter.SecondsToHhMmSs (data.timeLeft, false);
	}

	/// <summary>
	/// Share of the current timer still to run, 0..1.
	/// </summary>
	public float GetFillTimeAmount () {
		if (mission == null) {
			return 0;
		}
		float total = data.missionDataPrefs.state == MissionState.WAITING ? mission.missionData.timeWait : mission.missionData.timeGame;
		return total > 0 ? Mathf.Clamp01 ((float)(data.timeLeft / total)) : 0;
	}
}
