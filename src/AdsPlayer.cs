// Ad profile: seconds between interstitials and the weights of network (Heyzap) and in-house (cross-promo) ads.
public class AdsPlayer {
	public int daysPlayedWithoutPurchase;
	public float timeBetweenInterstitial;
	public int percentageHeyzap;
	public int percentageCrosspromo;

	public AdsPlayer(int daysPlayedWithoutPurchase, float timeBetweenInterstitial, int percentageHeyzap, int percentageCrosspromo){
		this.daysPlayedWithoutPurchase = daysPlayedWithoutPurchase;
		this.timeBetweenInterstitial = timeBetweenInterstitial;
		this.percentageHeyzap = percentageHeyzap;
		this.percentageCrosspromo = percentageCrosspromo;
	}
}
