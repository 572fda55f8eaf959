// BillingEvents: A purchase with game currency lacked funds.
public delegate void ItemInsufficientFundsException(string id, Price price);
