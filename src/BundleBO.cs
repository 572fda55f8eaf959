/// <summary>
/// Serializable row of the bundles table, with two item strings, two values and a discount.
/// </summary>
[System.Serializable]
public class BundleBO {
	public string bundle_id;
	public string console_id;
	public string item_1;
	public string item_2;
	public int value_1;
	public int value_2;
	public int discount;
}
