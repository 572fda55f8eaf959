// BillingEvents: The store reported an unexpected error.
public delegate void UnexpectedStoreError();
