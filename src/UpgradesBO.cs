/// <summary>
/// Serializable upgrade cost row keyed by car id and step.
/// </summary>
[System.Serializable]
public class UpgradesBO {
	public int car_id;
	public int step_upgrade;
	public int sc_price;
	public int blueprint_id;
	public int blueprint_quantity;
}
