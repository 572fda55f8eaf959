/*
 * Sums bullseye rewards. MissionRecorder passes the reward amount for each picked item's type, and
 * it builds up while the mission is IN_PROGRESS and slotted. Reaching targetValue completes the
 * mission and notifies the slot.
 */
using UnityEngine;

public class MissionBullEyeRewardCount : Mission {

    private bool tempcheck;

    public override void RecordProgress(float progress)
    {
        if (missionDataPrefs.state != MissionState.IN_PROGRESS)
        {
            return;
        }

        // Without a slot, progress is thrown away rather than stored, so an unslotted mission
        // cannot advance.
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
