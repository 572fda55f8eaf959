/*
 * Counts tube platform jumps. MissionRecorder passes 1 each time the tube platform trigger fires,
 * and the total grows while the mission is IN_PROGRESS. Reaching targetValue completes the mission
 * and notifies the slot if one is set.
 */
using UnityEngine;

public class MissionJumpTubePlatform : Mission
{

    private bool tempcheck;

    public override void RecordProgress(float progress)
    {
        if (missionDataPrefs.state != MissionState.IN_PROGRESS)
        {
            return;
        }

        // Progress is stored even when no slot is assigned; only the completion notice needs a
        // slot.
        missionDataPrefs.currentValue += progress;
        tempcheck = CheckProgress();
        if (tempcheck && missionSlot != null)
        {
            missionSlot.MissionCompleted();
        }
    }

    public override bool CheckProgress()
    {
        if (missionDataPrefs.currentValue >= missionData.targetValue)
        {
            missionDataPrefs.state = MissionState.COMPLETED;
            missionDataPrefs.currentValue = missionData.targetValue;
            return true;
        }
        return false;
    }

    public override void ResetProgress()
    {
        base.ResetProgress();
    }
}
