/*
 * Builds up the driven distance that MissionRecorder passes in while the mission is IN_PROGRESS.
 * Reaching targetValue clamps the stored value, marks the mission COMPLETED and notifies the slot
 * if one is set.
 */
using UnityEngine;

public class MissionDriveDistance : Mission {

    private bool tempcheck;

    public override void RecordProgress(float progress)
    {
        if (missionDataPrefs.state != MissionState.IN_PROGRESS)
        {
            return;
        }

        // There is no slot check before adding, so distance builds up even without a slot; only
        // the completion notice needs one.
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
