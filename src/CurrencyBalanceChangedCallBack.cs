// Type of BillingEvents.OnCurrencyBalanceChanged: raised with the currency whose balance changed.
public delegate void CurrencyBalanceChangedCallBack(CurrencyType currency);
