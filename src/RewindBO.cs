/// <summary>
/// Serializable record holding the time_rewind_minutes value of rebobinado.
/// </summary>
[System.Serializable]
public class RewindBO {
	public int time_rewind_minutes;
}
