/*
 * Counts jumps. Each reported time of at least minimunTimeToBeJump adds one while the mission is
 * IN_PROGRESS. Reaching targetValue completes the mission, clamps the count and notifies the slot
 * if one is set.
 */
using UnityEngine;

public class MissionJumpCount : Mission {

    private const float minimunTimeToBeJump = 0.5f;
    private bool tempcheck;

    public override void RecordProgress(float progress)
    {
        if (missionDataPrefs.state != MissionState.IN_PROGRESS)
        {
            return;
        }

        // Short hops are ignored: 0.3 adds nothing, while 0.5 and 1.2 each add exactly one,
        // whatever their length.
        if (progress >= minimunTimeToBeJump) {

            missionDataPrefs.currentValue++;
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
