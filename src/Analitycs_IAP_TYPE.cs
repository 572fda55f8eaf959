// Kind of real-money purchase reported by ManagerAnalitycs.PurchaseMarket; the name is sent to analytics.
public enum Analitycs_IAP_TYPE
{
	PACK,
	TICKET_REFILL,
	BUNDLE,
	OFFER
}
