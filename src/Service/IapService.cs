using System;
using System.Collections.Generic;
using System.Linq;
using Model;
using Model.Game;

namespace Service
{
    /// <summary>
    /// Static service for the shop: the in-app packages on offer, the time-limited offer, VIP
    /// tiers, and the purchase log and verification requests. Each request sets status before
    /// sending and again from the server reply, as CharacterService does.
    /// </summary>
    public class IapService : BaseService
    {
        static IapService _instance;
        public static IapService instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new IapService();
                }
                return _instance;
            }
        }

        string _status;
        public string status
        {
            get { return _status ?? (_status = string.Empty); }
            set { SetProperty(ref _status, value, () => status); }
        }

        #region packages

        /// <summary>
        /// The packages on sale now, in display order. A package is on sale between availableFrom
        /// and availableTo; a buy-once package leaves the list once bought. A time-limited
        /// package (timeLimit above 0) runs for timeLimit seconds from stampUpdatedAt once the
        /// player has reqStampPt stamps, and while it runs it takes the place of the package with
        /// the same rewardBundleId and no time limit (PanelIapVM.Update switches back to that one
        /// when the time is up).
        /// </summary>
        public static List<CfgIapPackage> GetCfgIapPackages()
        {
            var acc = GameAccountService.GetUsrGameAccount();
            var now = DateTime.Now;
            var onSale = RepositoryDao<CfgIapPackage>.GetAll().Values.Where(e =>
                now >= e.availableFrom && now < e.availableTo
                && !(e.buyOnceOnly && acc != null && acc.purchasedDict != null && acc.purchasedDict.ContainsKey(e.repoId))).ToList();

            var runningOffers = onSale.Where(e => e.timeLimit > 0 && IsTimeLimitRunning(e, acc)).ToList();
            var replacedBundles = new HashSet<string>(runningOffers.Select(e => e.rewardBundleId));

            var packages = onSale.Where(e =>
                e.timeLimit > 0 ? runningOffers.Contains(e) : !replacedBundles.Contains(e.rewardBundleId));
            return packages.OrderBy(e => e.displayOrder).ToList();
        }

        static bool IsTimeLimitRunning(CfgIapPackage cfgIapPackage, UsrGameAccount acc)
        {
            if (acc == null || acc.stampPt < cfgIapPackage.reqStampPt)
            {
                return false;
            }
            var endAt = TimeService.ToLocalTime(acc.stampUpdatedAt.AddSeconds(cfgIapPackage.timeLimit));
            return endAt > DateTime.Now;
        }

        public static CfgIapPackage GetCfgIapPackage(string cfgIapPackageId)
        {
            if (string.IsNullOrEmpty(cfgIapPackageId))
            {
                return null;
            }
            return RepositoryDao<CfgIapPackage>.Get(cfgIapPackageId);
        }

        /// <summary>
        /// The first package on sale whose time is limited (a running time-limited package, or
        /// one whose sale ends within 30 days); null when there is none.
        /// </summary>
        public static CfgIapPackage GetTimeLimitedOffer()
        {
            return GetCfgIapPackages().FirstOrDefault(e => e.isTimeLimited);
        }

        /// <summary>
        /// A reward bundle is deleted locally once its rewards have been shown.
        /// </summary>
        public static void DeleteUsrRewardBundle(string usrRewardBundleId)
        {
            RepositoryDao<UsrRewardBundle>.RemoveFromRepository(usrRewardBundleId);
        }

        #endregion

        #region vip

        /// <summary>
        /// The configuration of a VIP tier, given as its number ("2"); null past the top tier.
        /// </summary>
        public static CfgVip GetCfgVip(string vipTier)
        {
            return RepositoryDao<CfgVip>.GetAll().Values.FirstOrDefault(e => e.vipTier.ToString() == vipTier);
        }

        /// <summary>
        /// The highest configured VIP tier.
        /// </summary>
        public static int GetVipMax()
        {
            var cfgVips = RepositoryDao<CfgVip>.GetAll().Values;
            return cfgVips.Count > 0 ? cfgVips.Max(e => e.vipTier) : 0;
        }

        #endregion

        #region requests

        /// <summary>
        /// Records a step of a purchase (a PurchaseStatus name) on the server. The callback may be
        /// null.
        /// </summary>
        public static void LogStatus(string cfgIapPackageId, string purchaseStatus, Action<bool> callback)
        {
            Action<bool> requestCallback = (b) =>
            {
                instance.status = b ? instance.status + "...OK." : Connector.Instance.error;
                if (callback != null)
                {
                    callback(b);
                }
            };

            instance.status = "Log Purchase Status";
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("cfgIapPackageId", cfgIapPackageId ?? string.Empty);
            parameters.Add("status", purchaseStatus);

            Connector.Instance.RequestNeedToken("iap/log_status", parameters, requestCallback, false, true);
        }

        /// <summary>
        /// Sends the store's receipt to the server, which checks it with the store and, when it
        /// was paid, delivers the package (its reward bundle arrives in the reply's instructions).
        /// </summary>
        public static void VerifyPurchase(
            string cfgIapPackageId,
            string packageName,
            string packageId,
            string purchaseToken,
            string orderId,
            Action<bool> callback)
        {
            Action<bool> requestCallback = (b) =>
            {
                instance.status = b ? instance.status + "...OK." : Connector.Instance.error;
                if (callback != null)
                {
                    callback(b);
                }
            };

            instance.status = "Verify Purchase";
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("cfgIapPackageId", cfgIapPackageId ?? string.Empty);
            parameters.Add("packageName", packageName ?? string.Empty);
            parameters.Add("packageId", packageId ?? string.Empty);
            parameters.Add("purchaseToken", purchaseToken ?? string.Empty);
            parameters.Add("orderId", orderId ?? string.Empty);

            Connector.Instance.RequestNeedToken("iap/verify", parameters, requestCallback, false, true);
        }

        #endregion
    }
}
