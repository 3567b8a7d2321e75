// Stand-in for the in-app billing plug-in: it answers unpaid. Buying fails; getPurchases reports the
// purchases it holds, which only a test's own call (AddTestPurchase) adds; consuming removes one.
using System;
using System.Collections.Generic;

namespace NordarioSoftware
{
    public class INABResult
    {
        public bool isSuccess;
        public string message;
        public int code;

        public INABResult(bool isSuccess, int code, string message) { this.isSuccess = isSuccess; this.code = code; this.message = message; }
    }

    public class INABPurchase
    {
        public string sku;
        public string token;

        public override string ToString() { return sku + " " + token; }
    }

    public class INABSkuDetail { }

    public static class INABSListener
    {
        public static event Action<INABResult> setupFinishedEvent;
        public static event Action<bool> isBillingSupportedEvent;
        public static event Action<List<INABPurchase>> getPurchasesEvent;
        public static event Action<INABResult> getPurchasesFailEvent;
        public static event Action<INABPurchase> getBuyIntentEvent;
        public static event Action<INABResult> getBuyIntentFailEvent;
        public static event Action<INABPurchase> consumePurchaseEvent;
        public static event Action<INABResult> consumePurchaseFailEvent;
        public static event Action<List<INABSkuDetail>> getSkuDetailsEvent;
        public static event Action<INABResult> getSkuDetailsFailEvent;
        public static event Action<string, string> veryficationEvent;

        internal static void SetupFinished(INABResult r) { if (setupFinishedEvent != null) setupFinishedEvent(r); }
        internal static void Purchases(List<INABPurchase> l) { if (getPurchasesEvent != null) getPurchasesEvent(l); }
        internal static void BuyFailed(INABResult r) { if (getBuyIntentFailEvent != null) getBuyIntentFailEvent(r); }
        internal static void Consumed(INABPurchase p) { if (consumePurchaseEvent != null) consumePurchaseEvent(p); }
        internal static void ConsumeFailed(INABResult r) { if (consumePurchaseFailEvent != null) consumePurchaseFailEvent(r); }
    }

    public static class INABManager
    {
        static readonly List<INABPurchase> held = new List<INABPurchase>();

        /// <summary>For tests only: a purchase that billing will report as made.</summary>
        public static void AddTestPurchase(string sku)
        {
            held.Add(new INABPurchase { sku = sku, token = "test-" + sku + "-" + held.Count });
        }

        /// <summary>For tests only: forgets every purchase.</summary>
        public static void ClearTestPurchases() { held.Clear(); }

        public static void initialize(string publicKey)
        {
            // publicKey is ignored and setupFinishedEvent fires before initialize returns; on a
            // device, setup ends later, once the billing service answers.
            INABSListener.SetupFinished(new INABResult(true, 0, "Setup successful."));
        }

        public static void getPurchases(string itemType)
        {
            // itemType is ignored, so held purchases of every type are reported together.
            INABSListener.Purchases(new List<INABPurchase>(held));
        }

        public static void buyProduct(string sku)
        {
            Console.WriteLine("Billing buyProduct " + sku + ": not paid");
            INABSListener.BuyFailed(new INABResult(false, 1, "User canceled."));
        }

        public static void consumePurchase(INABPurchase purchase)
        {
            if (held.Remove(purchase))
            {
                Console.WriteLine("Billing consumed " + purchase.sku);
                INABSListener.Consumed(purchase);
            }
            else INABSListener.ConsumeFailed(new INABResult(false, 8, "Item not owned."));
        }
    }
}
