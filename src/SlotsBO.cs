/// <summary>
/// Serializable row mapping a mission id to three slot values.
/// </summary>
[System.Serializable]
public class SlotsBO {
	public int mission_id;
	public int slot_1;
	public int slot_2;
	public int slot_3;
}
