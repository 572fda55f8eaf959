// The world pieces that count jump missions: truck ramps, doughnuts and tube platforms.
public enum MissionTriggerType
{
	TRUCK_RAMP,
	DOUGNUT,
	TUBE_PLATFORM
}
