/// <summary>
/// Serializable gacha row: an item id with one value per tier.
/// </summary>
[System.Serializable]
public class GachaTiersBO {
	public int item_id;
	public int[] tier;
}
