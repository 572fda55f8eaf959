// Row of the economy table "diana_timers": hours between bull's-eye re-rolls.
[System.Serializable]
public class BulleyesTimersBO {
	public float timer_hours;
}
