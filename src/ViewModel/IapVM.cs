/*
 * Runs the in-app purchase flow: Buy logs a pre-purchase status through IapService, and its
 * callback either asks the IapView to start the store purchase or offers a retry. Once the store
 * returns, VerifyPurchase saves the transaction details to PlayerPrefs and sends them for
 * verification, and PurchaseCallback either shows a retry dialog or clears the saved details and
 * presents the reward bundle. The saved details let VerifyLastPurchaseIfThereIsAny resume
 * verifying an interrupted purchase later. Calls share state through beforeBuyCfgPackageId,
 * cfgIapPackageId, the transaction fields and the retry counter.
 */
using UnityEngine;
using System.Collections.Generic;
using Model;
using Model.Game;
using Service;
using View;

namespace ViewModel
{
	[ViewModel(typeof(IapView))]
	public class IapVM : BaseVM
	{

		public IapVM(VMBundle parameterBundle = null)
			: base(null)
		{
			if (parameterBundle != null) UpdateContent(parameterBundle.Read<Parameters>());
			// The package list always comes from IapService config, whether or not a bundle was
			// passed.
			iapPackages = IapService.GetCfgIapPackages ();
		}

		public static IapVM Create()
		{
			var bundle = new VMBundle();
			var parameters = new Parameters();
			bundle.Write(parameters);
			return CreateViewModel<IapVM>(bundle);
		}

		public void UpdateContent(Parameters parameters)
		{

		}

		public void BuyFailed (string status)
		{
			// Logs against the package id remembered by the last Buy call.
			IapService.LogStatus (beforeBuyCfgPackageId, status, null);
		}

		private string beforeBuyCfgPackageId;

		public void Buy (string kCfgPackageId)
		{
			// Remembered so that BeforeBuyCallback and the retry dialog know which package was
			// requested.
			beforeBuyCfgPackageId = kCfgPackageId;
			IapService.LogStatus (kCfgPackageId, PurchaseStatus.BeforePurchase.ToString (), BeforeBuyCallback);
		}

		private void BeforeBuyCallback (bool status)
		{
			if (status) {
				// cfgIapPackageId is only committed once the pre-purchase log succeeds, and
				// VerifyPurchase later sends this value.
				cfgIapPackageId = beforeBuyCfgPackageId;
				CfgIapPackage cfgIapPackage = IapService.GetCfgIapPackage (cfgIapPackageId);
				((IapView)view).Buy(cfgIapPackage.packageId);
			} else {
				// Retry re-runs Buy with the same package, which logs BeforePurchase again.
				MessageVM.CreateMessage("Error", string.Format ("{0}\n{1}?", Language.Get(IapService.instance.status), Language.Get ("Retry")), "Retry", delegate() {
					Buy(beforeBuyCfgPackageId);
				}, true, "Cancel");
			}
		}

		private void PurchaseCallback (bool status)
		{
			if (!status) {
				// retry starts at 0 and grows by one per Retry press, so the first three failures
				// show the short message and the fourth and later failures add the help line.
				if (retry >= 3) {
					if (verifyingLastPurchase) {
						// When resuming a saved purchase, Cancel clears the saved details so they
						// are not verified again.
						MessageVM.CreateMessage("Error", string.Format ("{0} {1}\n\n{2} : {3}", Language.Get("Failed to verify your transaction. Please make sure that you are connected Internet."), Language.Get("Or you may ask for help by email at support@studio.example."), Language.Get("Error"), IapService.instance.status), "Retry", RetryVerifyPurchase, true, "Cancel", ClearTransctionDetail);
					} else {
						MessageVM.CreateMessage("Error", string.Format ("{0} {1}\n\n{2} : {3}", Language.Get("Failed to verify your transaction. Please make sure that you are connected Internet."), Language.Get("Or you may ask for help by email at support@studio.example."), Language.Get("Error"), IapService.instance.status), "Retry", RetryVerifyPurchase, false, "");
					}
				} else {
					MessageVM.CreateMessage("Error", string.Format ("{0}\n\n{1} : {2}", Language.Get ("Failed to verify your transaction. Please make sure that you are connected Internet."), Language.Get ("Error"), IapService.instance.status), "Retry", RetryVerifyPurchase, false, "");
				}
			} else {
				// Verification succeeded, so the saved transaction is removed and HasLastPurchase
				// turns false.
				PlayerPrefs.DeleteKey ("cfgIapPackageId");
				PlayerPrefs.DeleteKey ("packageName");
				PlayerPrefs.DeleteKey ("packageId");
				PlayerPrefs.DeleteKey ("purchaseToken");
				PlayerPrefs.DeleteKey ("orderId");
				Instance<AutoPlayVM> (true).BuyGemCallback (status);

				var usrRewardBundles = RepositoryDao<UsrRewardBundle>.GetAll ();
				UsrRewardBundle buyUsrRewardBundle = null;
				// For package "gem_small" this builds "UsrRewardBundle_v1_gem_small", matched only
				// among the current account's bundles.
				string id = string.Format ("UsrRewardBundle_v{0}_{1}", "1", cfgIapPackageId);
				foreach (var kv in usrRewardBundles) {
					var usrRewardBundle = kv.Value;
					if (usrRewardBundle.usrGameAccountId == GameAccountService.GetUsrGameAccountId() && usrRewardBundle.id == id) {
						buyUsrRewardBundle = usrRewardBundle;
						break;
					}
				}
				if (buyUsrRewardBundle == null) {
					// Falls back to a bundle from ItemService; the rewards panel opens only if
					// some bundle is found.
					buyUsrRewardBundle = ItemService.GetUsrRewardBundleWithoutUsrStage ();
				}
				if (buyUsrRewardBundle != null) {
					PanelRewardsVM.CreateIfNone (buyUsrRewardBundle, string.Empty);
				}
			}
			Instance<AutoPlayVM> (true).BuyGemCallback (status);
		}

		private void ClearTransctionDetail ()
		{
			PlayerPrefs.DeleteKey ("cfgIapPackageId");
			PlayerPrefs.DeleteKey ("packageName");
			PlayerPrefs.DeleteKey ("packageId");
			PlayerPrefs.DeleteKey ("purchaseToken");
			PlayerPrefs.DeleteKey ("orderId");
		}

		private void RetryVerifyPurchase ()
		{
			retry ++;
			// Resends the stored transaction fields without resetting the counter.
			IapService.VerifyPurchase (cfgIapPackageId, packageName, packageId, purchaseToken, orderId, PurchaseCallback);
		}

		public void VerifyPurchase (string kPackageName, string kPackageId, string kPurchaseToken, string kOrderId, bool kVerifyingLastPurchase)
		{
			// Each new verification starts a fresh retry count.
			retry = 0;

			packageName = kPackageName;
			packageId = kPackageId;
			purchaseToken = kPurchaseToken;
			orderId = kOrderId;
			verifyingLastPurchase = kVerifyingLastPurchase;

			// Saved before sending so that an interrupted verification can be resumed from
			// PlayerPrefs; cfgIapPackageId must already be set by BeforeBuyCallback or
			// VerifyLastPurchaseIfThereIsAny.
			PlayerPrefs.SetString ("cfgIapPackageId", cfgIapPackageId);
			PlayerPrefs.SetString ("packageName", packageName);
			PlayerPrefs.SetString ("packageId", packageId);
			PlayerPrefs.SetString ("purchaseToken", purchaseToken);
			PlayerPrefs.SetString ("orderId", kOrderId);

			IapService.VerifyPurchase (cfgIapPackageId, packageName, packageId, purchaseToken, orderId, PurchaseCallback);
		}

		public class Parameters
		{

		}	

		private string cfgIapPackageId = string.Empty;

		public List<CfgIapPackage> iapPackages = new List<CfgIapPackage>();

		private int retry = 0;

		private string packageName = string.Empty;

		private string packageId = string.Empty;

		private string purchaseToken = string.Empty;

		private string orderId = string.Empty;

		public string GetPrice (string kPackageId)
		{
			// Needs the view to be attached, since the price comes from the view.
			IapView iapView = (IapView)view;
			return iapView.GetPrice (kPackageId);
		}

		public bool HasLastPurchase ()
		{
			// A non-empty saved token means a transaction is still waiting for verification.
			return PlayerPrefs.GetString ("purchaseToken", string.Empty) != string.Empty;
		}

		private bool verifyingLastPurchase = false;

		public bool VerifyLastPurchaseIfThereIsAny ()
		{
			PanelMainTopVM panelMainTopVM = VMManager.ResolveSingle<PanelMainTopVM> ((PanelMainTopVM e) => {
				return e.closed == false;
			});
			// Without an open PanelMainTopVM nothing is checked and false is returned; with one,
			// true is returned even when no purchase was pending.
			if (panelMainTopVM != null) {
				string kCfgIapPackageId = PlayerPrefs.GetString ("cfgIapPackageId", string.Empty);
				string kPackageName = PlayerPrefs.GetString ("packageName", string.Empty);
				string kPackageId = PlayerPrefs.GetString ("packageId", string.Empty);
				string kPurchaseToken = PlayerPrefs.GetString ("purchaseToken", string.Empty);
				string kOrderId = PlayerPrefs.GetString ("orderId", string.Empty);
				if (kPurchaseToken != string.Empty) {
					// Restored first because VerifyPurchase saves and sends cfgIapPackageId.
					cfgIapPackageId = kCfgIapPackageId;
					VerifyPurchase (kPackageName, kPackageId, kPurchaseToken, kOrderId, true);
				}
				return true;
			}
			return false;
		}
	}
}
