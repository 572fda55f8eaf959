// BillingEvents: A real-money purchase started.
public delegate void ItemMarketPurchaseStarted(string id);
