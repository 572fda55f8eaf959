// Row of the economy table "badges_tiers": one bull's-eye, its tier and its zone.
[System.Serializable]
public class BulleyesBO {
	public int badge_id;
	public int tier;
	public int cluster;
}
