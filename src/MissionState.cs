// Where a mission stands in its slot; saved inside MissionDataPrefs, so the numbers stay fixed.
public enum MissionState
{
	UNASSIGNED = 0,
	WAITING = 1,
	IN_PROGRESS = 2,
	COMPLETED = 3
}
