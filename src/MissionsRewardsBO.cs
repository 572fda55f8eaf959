/// <summary>
/// Serializable row pairing a mission id with a per-car array.
/// </summary>
[System.Serializable]
public class MissionsRewardsBO {
	public int mission_id;
	public int[] car;
}
