/*
 * Shows the player's VIP tier and progress toward the next tier, and offers a row for each
 * VIP-point consumable, which can be consumed or bought with gems. The constructor fetches the
 * account, binds vipPoint changes to UpdateData and runs UpdateData once for the starting values.
 * It then builds the rows, each carrying a delegate from ConsumFunc that performs the consumption.
 */
using View;
using System.Collections.Generic;
using Model;
using Model.Game;
using Service;

namespace ViewModel
{
    [ViewModel(typeof(PanelGetVipView))]
    public class PanelGetVipVM : PopupVM
    {
        private AccelerateRowVM.Parameters[] _accelerateRows;

        public AccelerateRowVM.Parameters[] accelerateRows
        {
            get
            {
                return _accelerateRows;
            }
            set
            {
                this.SetProperty(ref this._accelerateRows, value, () => this.accelerateRows);
            }
        }

        private string _vipCurrent = "vip";

        public string vipCurrent
        {
            get
            {
                return this._vipCurrent;
            }
            set
            {
                this.SetProperty(ref this._vipCurrent, value, () => this.vipCurrent);
            }
        }

        private float _fProgress;

        public float fProgress
        {
            get
            {
                return this._fProgress;
            }
            set
            {
                this.SetProperty(ref this._fProgress, value, () => this.fProgress);
            }
        }

        private string _vipPoints = "vipPoints";

        public string vipPoints
        {
            get
            {
                return this._vipPoints;
            }
            set
            {
                this.SetProperty(ref this._vipPoints, value, () => this.vipPoints);
            }
        }

        private UsrGameAccount acc;

        public PanelGetVipVM(VMBundle parameterBundle = null) : base()
        {
            if (parameterBundle != null)
            {
                this.UpdateContent(parameterBundle.Read<PanelGetVipVM.Parameters>());
            }
            acc = GameAccountService.GetUsrGameAccount();
            // UpdateData is also called directly so the texts are set now, not only after vipPoint
            // changes.
            this.Bind(acc, g => g.vipPoint, UpdateData);          
            UpdateData();

            var consumableConfigs = ItemService.GetAllCfgConsumableByType(ThingType.VipPoint);
            var accelerateRowParametersList = new List<AccelerateRowVM.Parameters>();
            foreach (var cfg in consumableConfigs)
            {
                // Each row gets its own callback that captures this config's repoId and the
                // account.
                var finishProgressFunc = ConsumFunc(cfg.repoId, acc);
                accelerateRowParametersList.Add(
                    new AccelerateRowVM.Parameters()
                    {
                        cfgConsumable = cfg,
                        finishProgressFunc = finishProgressFunc,
                        minuteToFinishCallback = null,
                        useFreeAcceleration = false,
                        state = AccelerateRowVM.State.ConsumeOrBuy
                    }
                );
            }
            accelerateRows = accelerateRowParametersList.ToArray();
        }

        /// <summary>
        /// Progress is measured against the config of the next tier, looked up by the string of
        /// vipTier + 1. For example, 150 of 300 points shows "150 / 300" with fProgress 0.5. When
        /// there is no config for that tier, only the points are shown and the bar is full.
        /// </summary>
        private void UpdateData()
        {
            vipCurrent = string.Format(Language.Get("VIP {0}"), acc.vipTier);
            var curVipConfig = IapService.GetCfgVip((acc.vipTier + 1).ToString());
            if (curVipConfig != null)
            {
                vipPoints = string.Format("{0} : {1} / {2}", Language.Get("AttributeName102"), acc.vipPoint, curVipConfig.vipPts);
                fProgress = (float)acc.vipPoint / (float)curVipConfig.vipPts;
            }
            else
            {
                vipPoints = string.Format("{0} : {1}", Language.Get("AttributeName102"), acc.vipPoint);
                fProgress = 1f;
            }
        }

        /// <summary>
        /// Parameters is empty, but a bundle is still written so the constructor's bundle path
        /// runs.
        /// </summary>
        public static PanelGetVipVM Create()
        {
            var bundle = new ViewModel.VMBundle();
            var para = new PanelGetVipVM.Parameters
            {
            };
            bundle.Write(para);
            return CreateViewModel<PanelGetVipVM>(bundle);
        }

        public void UpdateContent(PanelGetVipVM.Parameters parameters)
        {
        }

        /// <summary>
        /// This builds the consume callback for one row. The gem pre-check looks up the id passed
        /// to the callback, while the consume call uses the cfgThingId captured when the row was
        /// built. A gem shortfall shows a message and returns without calling ItemService.Consume,
        /// and a failed consume reports ItemService.status.
        /// </summary>
        static PanelProgressVM.UpdateProgressDelegate ConsumFunc(string cfgThingId, UsrGameAccount acc)
        {
            return (consumableId, stack, byGem) =>
            {
                if (byGem)
                {// if purchase use gem
                    bool gemNotEnough = acc.gemCount < ItemService.GetCfgThingByCfgId(consumableId).Level(0).gemCount;
                    if (gemNotEnough)
                    {
                        MessageVM.CreateMessage("Info", "not enough gem", "OK", null, false, string.Empty, null, false, true);
                        return;
                    }
                }
                ItemService.Consume(cfgThingId, stack, byGem, (status) =>
                    {
                        if (status == false)
                        {
                            MessageVM.CreateMessage("Error", ItemService.status, "OK", null, false, string.Empty, null, false, true);
                        }
                    });
            };
        }

        /// <Summary>
        /// Page Parameters
        /// </Summary>
        public class Parameters
        {
        }
    }
}
