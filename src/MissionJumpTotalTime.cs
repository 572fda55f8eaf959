/*
 * Sums jump time. Each reported time of at least minimunTimeToBeJump is added to the total while
 * the mission is IN_PROGRESS. Reaching targetValue completes the mission, clamps the total and
 * notifies the slot if one is set.
 */
using UnityEngine;

public class MissionJumpTotalTime : Mission {

    private const float minimunTimeToBeJump = 0.5f;
    private bool tempcheck;

    public override void RecordProgress(float progress)
    {
        if (missionDataPrefs.state != MissionState.IN_PROGRESS)
        {
            return;
        }

        // Short jumps add nothing at all: with times 0.4 and 0.8, only 0.8 is added, for a total
        // of 0.8.
        if (progress >= minimunTimeToBeJump) {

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
