/// <summary>
/// Serializable row of starter_pack, holding bundle-style items, values and discount plus a timer.
/// </summary>
[System.Serializable]
public class BundleStarterBO {
	public string id;
	public string console_id;
	public string item_1;
	public string item_2;
	public int value_1;
	public int value_2;
	public int discount;
	public int timer;
}
