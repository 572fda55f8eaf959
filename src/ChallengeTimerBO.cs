/// <summary>
/// Serializable timer row holding one timer_hours value.
/// </summary>
[System.Serializable]
public class ChallengeTimerBO {
	public int timer_hours;
}
