// Stands in for the app store's billing (in-app purchases): no purchase is ever paid, unless a test's own code has set Store.PayNextPurchase.
using System;
using UnityEngine;

namespace Billing
{
    /// <summary>Why the store did not take payment.</summary>
    public enum PurchaseFailure
    {
        /// <summary>The purchase was cancelled before payment.</summary>
        Cancelled,
        /// <summary>The store could not complete the payment.</summary>
        Failed,
    }

    /// <summary>The store's record of a paid purchase, which the game's server verifies.</summary>
    public class Receipt
    {
        public string PackageName { get; set; }
        public string ProductId { get; set; }
        public string PurchaseToken { get; set; }
        public string OrderId { get; set; }
    }

    /// <summary>
    /// The store. There is no one to pay here: a purchase answers at once that the store could not
    /// take the payment (Failed).
    /// Only a test's own code can make the next purchase paid (PayNextPurchase); it then answers with a receipt
    /// whose token and order id are new, and the flag is cleared.
    /// </summary>
    public static class Store
    {
        /// <summary>The name the store knows the game by, sent with each receipt.</summary>
        public const string PackageName = "store.standin";

        /// <summary>When true, the next purchase is paid; it is cleared by that purchase.</summary>
        public static bool PayNextPurchase { get; set; }

        /// <summary>
        /// Buys a product: calls onPaid with its receipt when paid, otherwise onNotPaid with the
        /// reason. Either callback may be null.
        /// </summary>
        public static void Purchase(string productId, Action<Receipt> onPaid, Action<PurchaseFailure> onNotPaid)
        {
            if (!PayNextPurchase)
            {
                Debug.Log("Store: purchase of " + productId + " not paid");
                if (onNotPaid != null)
                {
                    onNotPaid(PurchaseFailure.Failed);
                }
                return;
            }

            PayNextPurchase = false;
            var receipt = new Receipt
            {
                PackageName = PackageName,
                ProductId = productId,
                PurchaseToken = Guid.NewGuid().ToString("N"),
                OrderId = "order." + Guid.NewGuid().ToString("N"),
            };
            Debug.Log("Store: purchase of " + productId + " paid, order " + receipt.OrderId);
            if (onPaid != null)
            {
                onPaid(receipt);
            }
        }
    }
}
