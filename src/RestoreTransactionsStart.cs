// BillingEvents: Restoring purchases started.
public delegate void RestoreTransactionsStart();
