// Stand-in for Unity IAP (UnityEngine.Purchasing): nothing is paid here, so every purchase answers
// unpaid; only a test's own call (answerPaid, internal) may make it answer paid.
using System;

namespace UnityEngine.Purchasing {
    public static class UnityPurchasing {
        internal static bool answerPaid;

        public static void Initialize() => Debug.Log("Billing: started");

        public static void Purchase(string productId, Action<bool> onResult) {
            Debug.Log("Billing: " + productId + (answerPaid ? " paid" : " not paid"));
            onResult(answerPaid);
        }
    }
}
