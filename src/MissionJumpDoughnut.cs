/*
 * Counts doughnut jumps. MissionRecorder passes 1 each time a doughnut trigger fires, and the
 * total grows while the mission is IN_PROGRESS. Reaching targetValue completes the mission and
 * notifies the slot if one is set.
 */
using UnityEngine;

public class MissionJumpDoughnut : Mission
{

    private bool tempcheck;

    public override void RecordProgress(float progress)
    {
        if (missionDataPrefs.state != MissionState.IN_PROGRESS)
        {
            return;
        }

        // Unlike the counters that check for a slot, this stores progress even when no slot is
        // assigned.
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
