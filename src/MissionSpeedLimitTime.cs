using UnityEngine;

/// <summary>
/// Sums the time spent at or above a speed (auxiliarValue, km/h); gets the car speed in m/s every physics step.
/// </summary>
public class MissionSpeedLimitTime : Mission {

    private bool tempcheck;

    public override void RecordProgress(float progress)
    {
        if (missionDataPrefs.state != MissionState.IN_PROGRESS)
        {
            return;
        }

        if (progress * 3.6f >= missionData.auxiliarValue)
        {
            missionDataPrefs.currentValue += Time.fixedDeltaTime;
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
