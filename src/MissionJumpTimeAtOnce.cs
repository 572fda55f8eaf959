/*
 * Completes on a single jump that is long enough. Only a reported time of at least targetValue is
 * recorded, and that one call sets COMPLETED and notifies the slot. Shorter jumps leave progress
 * untouched.
 */
using UnityEngine;

public class MissionJumpTimeAtOnce : Mission {

    private bool tempcheck;

    public override void RecordProgress(float progress)
    {
        if (missionDataPrefs.state != MissionState.IN_PROGRESS)
        {
            return;
        }

        if (progress >= missionData.targetValue) {
            
            // The value is stored without clamping: target 2 and a 2.7 jump store 2.7. The guard
            // above makes CheckProgress succeed on this path.
            missionDataPrefs.currentValue = progress;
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
            return true;
        }
        return false;
    }

    public override void ResetProgress()
    {
        base.ResetProgress();
    }
}
