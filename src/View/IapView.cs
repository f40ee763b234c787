using Model;
using UnityEngine;
using ViewModel;

namespace View
{
    /// <summary>
    /// Persistent link between IapVM and the platform store (Billing.Store): a paid purchase goes
    /// to the server for verification, any other outcome is logged as failed. No price is known.
    /// </summary>
    [View("05_Prefabs/UI/Iap/iap")]
    public class IapView : BaseView
    {
        public new IapVM viewModel
        {
            get { return (IapVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        protected override void Start()
        {
            uiDontDestroyOnLoad = true;
            base.Start();
        }

        /// <summary>
        /// Starts the store purchase of the package.
        /// </summary>
        public void Buy(string packageId)
        {
            Billing.Store.Purchase(packageId,
                receipt => viewModel.VerifyPurchase(receipt.PackageName, receipt.ProductId, receipt.PurchaseToken, receipt.OrderId, false),
                failure =>
                {
                    if (failure == Billing.PurchaseFailure.Cancelled)
                    {
                        viewModel.BuyFailed(PurchaseStatus.UserCancelled.ToString());
                    }
                    else
                    {
                        viewModel.BuyFailed(PurchaseStatus.PurchaseFail.ToString());
                        MessageVM.CreateMessage("Error", PurchaseStatus.PurchaseFail.ToString(), "OK");
                    }
                });
        }

        /// <summary>
        /// The store's localized price of the package.
        /// </summary>
        public string GetPrice(string packageId)
        {
            return string.Empty;
        }
    }
}
