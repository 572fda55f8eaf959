// Action run once a purchase has been paid.
public delegate void DoPurchase();
