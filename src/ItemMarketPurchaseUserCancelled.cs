// BillingEvents: A real-money purchase was cancelled.
public delegate void ItemMarketPurchaseUserCancelled(string id);
