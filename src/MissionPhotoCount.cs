/*
 * Counts photos taken. MissionRecorder passes 1 per photo event, and the total grows while the
 * mission is IN_PROGRESS and slotted. Reaching targetValue marks it COMPLETED, clamps the stored
 * count and notifies the slot.
 */
using UnityEngine;

public class MissionPhotoCount : Mission {

    private bool tempcheck;

    public override void RecordProgress(float progress)
    {
        if (missionDataPrefs.state != MissionState.IN_PROGRESS)
        {
            return;
        }

        // Without a slot, the photo is not counted at all, so a photo taken before slot assignment
        // is lost.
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
