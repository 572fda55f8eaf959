// Row of the economy table "ads_player": ad profile for players after a number of days played without a purchase.
[System.Serializable]
public class AdsPlayerBO {
	public int days_played_without_purchase;
	public float time_between_interstitial;
	public int percentage_heyzap;
	public int percentage_crosspromo;
}
