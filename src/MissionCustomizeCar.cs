/*
 * Counts applied car customizations. MissionRecorder passes 1 for each apply event, and progress
 * builds up only while the mission is IN_PROGRESS and slotted. Hitting targetValue completes the
 * mission, clamps its value and notifies the slot.
 */
using UnityEngine;

public class MissionCustomizeCar : Mission
{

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
        // The >= test lets a single large step both reach and pass the target, and the clamp below
        // throws away the overshoot.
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
