// BillingEvents: A purchase could not be restored.
public delegate void RestorePurchaseFailed();
