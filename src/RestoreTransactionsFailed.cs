// BillingEvents: Restoring purchases failed.
public delegate void RestoreTransactionsFailed();
