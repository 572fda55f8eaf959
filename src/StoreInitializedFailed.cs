// BillingEvents: The store could not start.
public delegate void StoreInitializedFailed(string msg);
