/// <summary>
/// Serializable challenge reward row: ticket amounts plus an interleaved rewards array.
/// </summary>
[System.Serializable]
public class ChallengeBO {
	public int challenge_id;
	public int ticket_1;
	public int ticket_full;
	public int[] rewards;
}
