// Raised by MissionRecorder when a mission that needs this kind of trigger becomes active.
public delegate void MissionTriggerEnable(MissionTriggerType type);
