/// <summary>
/// The insignias_sc row: how much soft currency a number of insignias is worth.
/// </summary>
[System.Serializable]
public class InsigniasFactorBO {
	public int sc;
	public int insignia;
}
