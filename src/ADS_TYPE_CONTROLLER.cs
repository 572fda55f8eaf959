// Kind of ad shown by ManagerAds; stored as an int in ManagerAds.currentsAdsView.
public enum ADS_TYPE_CONTROLLER
{
	INTERSTICIAL_HEYZAP,
	INTERSTICIAL_PURCHASE,
	INTERSTICIAL_REWARD
}
