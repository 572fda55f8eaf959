// Row of the economy table "diana_clusters": how many bull's-eyes of each tier a zone shows.
[System.Serializable]
public class BulleyesClusterBO {
	public int cluster;
	public int[] diana_tier;
}
