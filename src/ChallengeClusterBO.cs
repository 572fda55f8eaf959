/// <summary>
/// Serializable row of pruebas_clusters, mapping a challenge id to a cluster.
/// </summary>
[System.Serializable]
public class ChallengeClusterBO {
	public int challenge_id;
	public int cluster;
}
