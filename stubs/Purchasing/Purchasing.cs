// Stand-in for Unity IAP: the store answers every purchase unpaid (cancelled) unless a test sets UnityPurchasing.TestPays.
using System;

namespace UnityEngine.Purchasing
{
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

    public static class UnityPurchasing
    {
        // Only a test's own call sets this; the game and the player never do.
        public static bool TestPays;

        public static void InitiatePurchase(string productId, Action<string> onPaid, Action<string, PurchaseFailureReason> onFailed)
        {
            Debug.Log("Store: purchase " + productId + " -> " + (TestPays ? "paid" : "cancelled"));
            if (TestPays) onPaid?.Invoke(productId); else onFailed?.Invoke(productId, PurchaseFailureReason.UserCancelled);
        }
    }
}

namespace UnityEngine.Purchasing.Security
{
    public interface IPurchaseReceipt { }
}
