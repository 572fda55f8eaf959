/// <summary>
/// Serializable row of ruleta_timer holding one timer_hours value.
/// </summary>
[System.Serializable]
public class RouletteTimerBO {
	public int timer_hours;
}
