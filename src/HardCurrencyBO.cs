/// <summary>
/// Serializable sc_item row mapping an id to a quantity.
/// </summary>
[System.Serializable]
public class HardCurrencyBO {
	public int id;
	public int quantity;
}
