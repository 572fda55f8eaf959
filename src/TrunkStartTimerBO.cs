/// <summary>
/// Serializable row holding two percentages for maletero_start_timer.
/// </summary>
[System.Serializable]
public class TrunkStartTimerBO {
	public int percentage_maletero;
	public int percentage_timer;
}
