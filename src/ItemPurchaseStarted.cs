// BillingEvents: A purchase with game currency started.
public delegate void ItemPurchaseStarted(string id);
