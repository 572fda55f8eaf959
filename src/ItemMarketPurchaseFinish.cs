// BillingEvents: A real-money purchase was paid and given.
public delegate void ItemMarketPurchaseFinish(string id);
