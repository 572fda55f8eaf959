/*
 * Counts bullseye pickups. MissionRecorder passes 1 per pickup, and the value builds up while the
 * mission is IN_PROGRESS and has a slot. Reaching targetValue completes the mission and notifies
 * the slot.
 */
using UnityEngine;

public class MissionBullEyeCount : Mission {

    private bool tempcheck;

    public override void RecordProgress(float progress)
    {
        if (missionDataPrefs.state != MissionState.IN_PROGRESS)
        {
            return;
        }

        if (missionSlot != null)
        {
            missionDataPrefs.currentValue += progress;
            tempcheck = CheckProgress();
            if (tempcheck && missionSlot != null)
            {
                missionSlot.MissionCompleted();
            }
        }
    }

    public override bool CheckProgress()
    {
        // The value is clamped to the target, so an overshoot is not stored: with target 5,
        // current 4 and progress 3 the sum is 7, saved as 5. The COMPLETED state makes later
        // RecordProgress calls return early.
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
