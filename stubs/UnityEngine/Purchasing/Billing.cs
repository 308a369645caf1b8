// Stand-in helper (not Unity API): the store behind UnityEngine.Purchasing, and the test's mark that makes one purchase pay.
using System;
using System.Collections.Generic;
using UnityEngine.Purchasing;

namespace UnityEngine.StandIn
{
    public static class Billing
    {
        private static readonly List<string> paid = new List<string>();

        // The next purchase of this product id succeeds (once).
        public static void MarkPaid(string productId)
        {
            paid.Add(productId);
        }

        internal static bool TakePaid(string productId)
        {
            return paid.Remove(productId);
        }
    }

    internal class StandInStore : IStoreController, IExtensionProvider
    {
        private readonly IStoreListener listener;

        public StandInStore(IStoreListener listener, ProductCollection products)
        {
            this.listener = listener;
            this.products = products;
        }

        public ProductCollection products { get; private set; }

        /// <summary>
        /// Unlike a real store, a purchase here succeeds only if Billing.MarkPaid was called for
        /// that id, and each mark pays once; otherwise it fails with PaymentDeclined.
        /// </summary>
        public void InitiatePurchase(string productId)
        {
            Product product = Array.Find(products.all, p => p.definition.id == productId);
            if (product == null)
            {
                listener.OnPurchaseFailed(null, PurchaseFailureReason.ProductUnavailable);
            }
            else if (Billing.TakePaid(productId))
            {
                listener.ProcessPurchase(new PurchaseEventArgs(product));
            }
            else
            {
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }
    }
}
