/// <summary>
/// Serializable trunk row keyed by car id and upgrade step.
/// </summary>
[System.Serializable]
public class TrunkBO {
	public int car_id;
	public int step_upgrade;
	public int capacidad_sc;
	public int timer;
}
