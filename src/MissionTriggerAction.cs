// Raised by a mission trigger when the car passes through it.
public delegate void MissionTriggerAction(MissionTriggerType type);
