// Row of the economy table "ads_player_purchaser": ad profile for players who have bought something.
[System.Serializable]
public class AdsPlayerPurchaserB0 {
	public int days_played_without_purchase;
	public float time_between_interstitial;
	public int percentage_heyzap;
	public int percentage_crosspromo;
}
