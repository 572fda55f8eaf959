// BillingEvents: A real-money purchase failed.
public delegate void ItemMarketPurchaseFailed(string id);
