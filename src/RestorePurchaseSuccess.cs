// BillingEvents: A purchase was restored.
public delegate void RestorePurchaseSuccess();
