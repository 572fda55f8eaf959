/*
 * Counts completed challenges. MissionRecorder passes 1 per completion event, and the total grows
 * while the mission is IN_PROGRESS and slotted. Reaching targetValue marks it COMPLETED, clamps
 * the stored value and notifies the slot.
 */
using UnityEngine;

public class MissionCompleteChallengeCount : Mission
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
        // For example, target 3 is reached on the third call, and the COMPLETED state then stops
        // further counting.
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
