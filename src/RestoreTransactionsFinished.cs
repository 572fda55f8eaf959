// BillingEvents: Restoring purchases ended.
public delegate void RestoreTransactionsFinished();
