/*
 * Drives the in-app purchase panel, keeping a list of package view models, the stamp count and the
 * VIP texts in step with the game account. Bindings on gem count, VIP tier and VIP points rerun
 * the matching update method, and each gem change rebuilds the package list from scratch. In
 * time-limited mode the list holds only the current limited offer, and the panel fades out and
 * closes when there is none. Update refreshes countdowns and swaps an expired offer for its
 * untimed counterpart.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Model;
using Stores;
using Model.Game;
using Model.Item;

namespace ViewModel
{
    /// <summary>
    /// 内购界面相关VM
    /// </summary>
    [ViewModelAttribute(typeof(View.PanelIapView))]
    public class PanelIapVM : MainTopPopupVM
    {
        private List<IapPackageVM> _iapPackageVms = new List<IapPackageVM>();

        private UsrGameAccount acc;

        private int _stampPt;

        private int _stampPtMax;

        private string _vip;

        private string _vipPoints;

        private string _stampPoints;

        private bool _timeLimitedOfferOnly;

        public PanelIapVM(VMBundle parameterBundle = null)
        {
            if (parameterBundle != null)
            {
                // Read before the bindings and the first UpdateButtons call, because
                // timeLimitedOfferOnly decides which packages are listed.
                UpdateContent(parameterBundle.Read<Parameters>());
            }

            acc = Service.GameAccountService.GetUsrGameAccount();
            Bind(acc, a => a.gemCount, UpdateButtons);
            Bind(acc, a => a.vipTier, UpdateVipTier);
            Bind(acc, a => a.vipPoint, UpdateVipPoint);

            UpdateButtons();
            UpdateVipTier();
            UpdateVipPoint();
        }

        public List<IapPackageVM> iapPackageVms
        {
            set { SetProperty(ref _iapPackageVms, value, () => iapPackageVms); }
            get { return _iapPackageVms; }
        }

        public int stampPt
        {
            set { SetProperty(ref _stampPt, value, () => stampPt); }
            get { return _stampPt; }
        }

        public int stampPtMax
        {
            set { SetProperty(ref _stampPtMax, value, () => stampPtMax); }
            get { return _stampPtMax; }
        }

        public string vip
        {
            set { SetProperty(ref _vip, value, () => vip); }
            get { return _vip; }
        }

        public string vipPoints
        {
            set { SetProperty(ref _vipPoints, value, () => vipPoints); }
            get { return _vipPoints; }
        }

        public string stampPoints
        {
            set { SetProperty(ref _stampPoints, value, () => stampPoints); }
            get { return _stampPoints; }
        }

        public bool timeLimitedOfferOnly
        {
            set { SetProperty(ref _timeLimitedOfferOnly, value, () => timeLimitedOfferOnly); }
            get { return _timeLimitedOfferOnly; }
        }
        
        private void UpdateVipPoint()
        {
            // The remaining points come from the next tier's threshold. At tier 2 with 320 points,
            // and tier 3 needing 500, the text shows 180. When there is no config for the next
            // tier, the text is empty.
            var cfgVip = Service.GameAccountService.GetCfgVip(acc.vipTier+1);
            if (cfgVip != null)
            {
                vipPoints = string.Format(Language.Get("{0} VIP points to level up"), cfgVip.vipPts - acc.vipPoint);
            }
            else
            {
                vipPoints = string.Empty;
            }
        }

        private void UpdateVipTier()
        {
            vip = string.Format(Language.Get("VIP {0}"), acc.vipTier);
        }
        
        private void UpdateButtons()
        {
            stampPt = acc.stampPt;

            // Old package view models are closed before the list is cleared, so none is left open.
            foreach (var vm in iapPackageVms)
            {
                vm.Close();
            }
            // The backing list is changed in place, bypassing SetProperty, so change notifications
            // are raised by hand after each refill.
            _iapPackageVms.Clear();

            if (timeLimitedOfferOnly)
            {
                var cfgIapPackage = Service.IapService.GetTimeLimitedOffer();
                if (cfgIapPackage != null)
                {
                    _iapPackageVms.Add(IapPackageVM.Create(cfgIapPackage));
                    OnPropertyChanged(() => iapPackageVms);
                }
                else
                {
                    // In time-limited mode with no offer left, the panel fades out and closes
                    // instead of showing an empty list.
                    FadeOutNClose();
                }
            }
            else
            {
                var cfgIapPackages = Service.IapService.GetCfgIapPackages();

                foreach (var cfgIapPackage in cfgIapPackages)
                {
                    _iapPackageVms.Add(IapPackageVM.Create(cfgIapPackage));
                }

                OnPropertyChanged(() => iapPackageVms);
            }
        }

        /// <summary>
        /// The default Parameters leave timeLimitedOfferOnly false, so this opens the full package
        /// list.
        /// </summary>
        public static PanelIapVM Create()
        {
            var vmBundle = new VMBundle();
            var parameters = new Parameters();

            vmBundle.Write(parameters);

            return CreateViewModel<PanelIapVM>(vmBundle);
        }

        public void UpdateContent(Parameters parameters)
        {
            timeLimitedOfferOnly = parameters.timeLimitedOfferOnly;
        }

        public void Info()
        {
        }

        /// <summary>
        /// Only time-limited packages are touched. Once a countdown text turns empty, the package
        /// is repointed to the config that shares its rewardBundleId and has timeLimit zero. First
        /// throws if no such config exists.
        /// </summary>
        public void Update()
        {
            foreach(var vm in iapPackageVms)
            {
                if (vm.cfgIapPackage.isTimeLimited)
                {
                    vm.UpdateTimeLimit();
                    if(vm.timeLimit== string.Empty)
                    {
                        var cfgIapPackage = RepositoryDao<CfgIapPackage>.GetAll().First(e => (e.Value.rewardBundleId == vm.cfgIapPackage.rewardBundleId && e.Value.timeLimit == 0)).Value;
                        vm.UpdateContent(new IapPackageVM.Parameters { cfgIapPackage = cfgIapPackage });
                    }
                }
            }
        }

        public class Parameters
        {
            public bool timeLimitedOfferOnly;
        }
    }
}
