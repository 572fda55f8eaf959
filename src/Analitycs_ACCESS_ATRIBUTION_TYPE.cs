// Where the player entered the IAP store from; the name is sent to analytics.
public enum Analitycs_ACCESS_ATRIBUTION_TYPE
{
	OFFER_SHOW,
	PANEL_INSUFICIENT_HC,
	TOP_BAR
}
