// Raised by MissionRecorder when the last mission that needs this kind of trigger leaves.
public delegate void MissionTriggerDisable(MissionTriggerType type);
