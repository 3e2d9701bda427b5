// Stand-in for the app store's in-app billing service: every purchase is answered unpaid unless a test says otherwise.
using UnityEngine;

namespace Billing
{
    public static class Store
    {
        // Reset to false by the host between runs. Only a test's own call to SetPaidForTests may set
        // it; game code must never call it.
        private static bool paid;

        public static void SetPaidForTests(bool paid)
        {
            Store.paid = paid;
        }

        // Answers at the next frame: done(null) when paid, else done(error).
        public static void Purchase(string productId, System.Action<string> done)
        {
            bool isPaid = paid;
            Engine.Post(() =>
            {
                if (done != null)
                {
                    done(isPaid ? null : "unpaid: the billing service is not available");
                }
            });
        }
    }
}
