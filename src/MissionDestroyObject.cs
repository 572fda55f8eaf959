/*
 * Counts destroyed breakables of one kind. MissionRecorder passes the breakable type as a float,
 * and only calls whose integer value equals auxiliarValue add one, while the mission is
 * IN_PROGRESS and slotted. Reaching targetValue completes it.
 */
using UnityEngine;

public class MissionDestroyObject : Mission {

    private bool tempcheck;

    public override void RecordProgress(float progress)
    {
        if (missionDataPrefs.state != MissionState.IN_PROGRESS)
        {
            return;
        }

        // Progress is cut to an int and compared with auxiliarValue, so auxiliarValue picks the
        // breakable type: a type-2 break adds one only when auxiliarValue is 2.
        if (missionSlot != null && (int)progress == missionData.auxiliarValue)
        {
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
