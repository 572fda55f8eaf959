// Row of the economy table "dianas_entrypoints_chances": one reward type's chance per bull's-eye tier.
[System.Serializable]
public class BulleyesEntrypointsChancesBO {
	public int[] entrypoint_tier;
}
