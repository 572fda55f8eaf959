/// <summary>
/// Serializable gacha settings row with the price and free timer.
/// </summary>
[System.Serializable]
public class GachaParametersBO {
	public int gacha_price;
	public int gacha_free_timer;
}
