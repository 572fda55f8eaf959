// BillingEvents: The remove-ads item was bought.
public delegate void RemoveAdsPurchased();
