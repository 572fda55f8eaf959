/*
 * Forwards a collider's exit from this trigger to its MissionTriggerBehaviour; entering the
 * trigger does nothing.
 */
using UnityEngine;

public class MissionTriggerChild : MonoBehaviour {

    public MissionTriggerBehaviour triggerBehaviour;

    void OnTriggerEnter(Collider other)
    {
    }

    void OnTriggerExit(Collider other)
    {
        triggerBehaviour.TriggerWasTriggered();
    }
}
