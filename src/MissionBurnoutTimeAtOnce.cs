/*
 * Tracks the longest unbroken burnout. Each positive call adds one fixed time step, and any call
 * with zero or less resets the streak to zero. A streak that reaches targetValue completes the
 * mission and notifies the slot.
 */
using UnityEngine;

public class MissionBurnoutTimeAtOnce : Mission
{

    private bool tempcheck;

    public override void RecordProgress(float progress)
    {
        if (missionDataPrefs.state != MissionState.IN_PROGRESS)
        {
            return;
        }

        if (progress > 0)
        {
            // The passed value only works as a flag, since time comes from Time.fixedDeltaTime, so
            // one call per physics step is expected. With a 0.02 step and target 3, it takes 150
            // positive calls in a row.
            missionDataPrefs.currentValue += Time.fixedDeltaTime;
            tempcheck = CheckProgress();
            if (tempcheck && missionSlot != null)
            {
                missionSlot.MissionCompleted();
            }
        }
        else
        {
            missionDataPrefs.currentValue = 0;
        }
    }

    public override bool CheckProgress()
    {
        if (missionDataPrefs.currentValue >= missionData.targetValue)
        {
            missionDataPrefs.state = MissionState.COMPLETED;
            missionDataPrefs.currentValue = missionData.auxiliarValue;
            return true;
        }
        return false;
    }

    public override void ResetProgress()
    {
        base.ResetProgress();
    }
}
