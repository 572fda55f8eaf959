/// <summary>
/// Serializable vanity row with id, price, type and index.
/// </summary>
[System.Serializable]
public class WorkshopBO {
	public string id;
	public int price;
	public string type;
	public int type_index;
}
