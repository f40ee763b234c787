// Stands in for the app store's billing (in-app purchases): no purchase is ever paid.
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
    /// </summary>
    public static class Store
    {
        /// <summary>
        /// Buys a product: onPaid would get the receipt of a paid purchase; here onNotPaid (when not null) gets the
        /// reason, Failed.
        /// </summary>
        public static void Purchase(string productId, Action<Receipt> onPaid, Action<PurchaseFailure> onNotPaid)
        {
            Debug.Log("Store: purchase of " + productId + " not paid");
            if (onNotPaid != null)
            {
                onNotPaid(PurchaseFailure.Failed);
            }
        }
    }
}
