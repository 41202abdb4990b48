// Stand-in for Prime31's IAP (in-app billing plugin): no store is reached and every purchase is answered
// unpaid. Only a test may set answerPaid to answer paid.
using System;

namespace Prime31
{
    public static class IAP
    {
        public static bool answerPaid;

        public static void purchaseConsumableProduct(string productId, Action<bool, string> completion) { Answer(completion); }

        public static void purchaseNonconsumableProduct(string productId, Action<bool, string> completion) { Answer(completion); }

        static void Answer(Action<bool, string> completion)
        {
            completion(answerPaid, answerPaid ? null : "billing is not available");
        }
    }
}
