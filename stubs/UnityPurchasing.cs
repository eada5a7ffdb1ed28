// Stand-in for Unity IAP (UnityEngine.Purchasing), only what InappController calls. It answers unpaid.
using System;

namespace UnityEngine.Purchasing
{
    public static class UnityPurchasing
    {
        // Only a test's own call sets this: the next purchase is paid.
        public static bool PayNext;

        public static void InitiatePurchase(string productId, Action<string> onPurchased, Action<string> onFailed)
        {
            bool paid = PayNext;
            PayNext = false;
            if (paid) onPurchased(productId); else onFailed(productId);
        }

        // Restores the products paid before; nothing is paid here.
        public static void RestoreTransactions(Action<bool> onRestored)
        {
            onRestored(true);
        }
    }
}
