/// <summary>
/// Whether a workshop colour has been bought; stored as a number, so NotPurchase must stay 0.
/// </summary>
public enum PurchaseStatus
{
    NotPurchase = 0,
    Purchase = 1
}
