/// <summary>
/// Serializable row whose tier array gives draws per tier.
/// </summary>
[System.Serializable]
public class GachaRollsBO {
	public int[] tier;
}
