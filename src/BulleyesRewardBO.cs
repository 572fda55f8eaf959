// Row of the economy table "dianas_sc_reward": what a bull's-eye gives (rows bronze, silver, gold).
[System.Serializable]
public class BulleyesRewardBO {
	public int reward;
}
