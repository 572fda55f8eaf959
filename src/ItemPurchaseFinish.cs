// BillingEvents: A purchase with game currency was paid.
public delegate void ItemPurchaseFinish(string id);
