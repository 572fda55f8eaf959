/// <summary>
/// Serializable row of pruebas_car_requirement, pairing a car id with its weight.
/// </summary>
[System.Serializable]
public class ChallengeCarWeightBO {
	public int car_id;
	public int weight;
}
