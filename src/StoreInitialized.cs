// BillingEvents: The store is ready to sell.
public delegate void StoreInitialized();
