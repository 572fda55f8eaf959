/*
 * Manages one mission trigger zone. MissionRecorder's static enable and disable events show or
 * hide the child trigger object when their type matches this one. When a collider leaves the child
 * trigger, TriggerWasTriggered raises a static event, and MissionRecorder turns it into jump
 * progress for that type.
 */
using UnityEngine;

public class MissionTriggerBehaviour : MonoBehaviour {

    public MissionTriggerType missionTriggerType;
    public MissionTriggerChild triggerReference;

    /// <summary>
    /// Because this is static, every instance raises the same event, each passing its own
    /// missionTriggerType.
    /// </summary>
    private static MissionTriggerAction trigger1;

    public static event MissionTriggerAction OnMissionTriggerTriggered
    {
        add { trigger1 += value; }
        remove { trigger1 -= value; }
    }

    void OnEnable()
    {
        MissionRecorder.OnMissionTriggerDisabled += DisableTrigger;
        MissionRecorder.OnMissionTriggerEnabled += EnableTrigger;

        // Only TRUCK_RAMP triggers turn on as soon as they are enabled; other types wait for the
        // enable event raised by MissionRecorder.AddActiveMission.
        if (missionTriggerType == MissionTriggerType.TRUCK_RAMP)
        {
            EnableTrigger(missionTriggerType);
        }
    }

    void OnDisable()
    {
        MissionRecorder.OnMissionTriggerDisabled -= DisableTrigger;
        MissionRecorder.OnMissionTriggerEnabled -= EnableTrigger;
    }

    public void TriggerWasTriggered()
    {
        if (trigger1 != null)
        {
            // execute the event
            trigger1(missionTriggerType); 
        }


        // Truck and tube triggers hide themselves after one pass until they are enabled again.
        // Doughnut triggers stay active, so each doughnut pass can count.
        if (missionTriggerType == MissionTriggerType.TUBE_PLATFORM || missionTriggerType == MissionTriggerType.TRUCK_RAMP)
        {
            triggerReference.gameObject.SetActive(false);
        }
    }

    public void EnableTrigger(MissionTriggerType missionTriggerType)
    {
        if (missionTriggerType == this.missionTriggerType)
        {
            triggerReference.gameObject.SetActive(true);
        }
    }

    public void DisableTrigger(MissionTriggerType missionTriggerType)
    {
        if (missionTriggerType == this.missionTriggerType)
        {
            triggerReference.gameObject.SetActive(false);
        }
    }
}
