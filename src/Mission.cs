/*
 * Defines the base mission component and its two serializable data holders. MissionData holds the
 * fixed definition of a mission, and MissionDataPrefs holds its mutable state, accumulated value
 * and reward. AssignSlot or Load binds a mission to a MissionSlot. Subclasses override
 * RecordProgress and CheckProgress to build up progress and mark completion; the base versions do
 * nothing and report not complete.
 */
using UnityEngine;

public class Mission : MonoBehaviour {

	public MissionData 			missionData;
	public MissionDataPrefs		missionDataPrefs;
	public MissionSlot			missionSlot;

	public virtual void RecordProgress(float progress){

	}

	public virtual bool CheckProgress(){
		return false;
	}

    public virtual void ResetProgress()
    {
        // Setting the state to UNASSIGNED makes every shown subclass's RecordProgress return early
        // until the state is IN_PROGRESS again.
        missionDataPrefs.currentValue = 0;
        missionDataPrefs.state = MissionState.UNASSIGNED;
        missionSlot = null;
    }

	public void AssignSlot(MissionSlot slot){
		missionSlot = slot;
	}

	public void Load(MissionSlot slot){
		missionSlot 		= slot;
		// Unlike AssignSlot, Load also takes the progress record from the slot's data, so later
		// progress is written to the record the slot holds.
		missionDataPrefs 		= slot.data.missionDataPrefs;
	}

}

[System.Serializable]
public class MissionDataPrefs{
	public MissionState 	state = MissionState.UNASSIGNED;
	public float 			currentValue;
	public Price	 		rewardData;
}

[System.Serializable]
public class MissionData{

	public int 				id;
	public MissionType 		mission;
	public float 			targetValue;
	public float			auxiliarValue;
	public Vector3 			slotAssign;
	public bool				blockedForDebug;
	public Price[] 			rewards;
    public float            timeWait;
    public float            timeGame;

    public MissionData(int id, MissionType mission, float targetValue, float auxiliarValue, float timeWait, float timeGame, Vector3 slotAssign, Price[] rewards){
		this.id 				= id;
		this.mission 			= mission;
		this.targetValue 		= targetValue;
		this.auxiliarValue 		= auxiliarValue;
        this.timeWait           = timeWait;
        this.timeGame           = timeGame;
        this.slotAssign 		= slotAssign;
		if (blockedForDebug) {
			this.slotAssign = Vector3.zero;
		}
		this.rewards 			= rewards;	
	}
}
