/// <summary>
/// Serializable row of ruleta pairing an id with a weight.
/// </summary>
[System.Serializable]
public class RouletteBO {
	public int id;
	public int weight;
}
