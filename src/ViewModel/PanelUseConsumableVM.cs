/*
 * Backs a popup that shows the player's current amount of one currency, resource, energy, shield
 * or fleet travel time, and lists the consumable items that add to it. Create packs a Parameters
 * object into a VMBundle, and the constructor reads it back and passes it to UpdateContent.
 * UpdateContent binds the account or fleet field that matches the thing type to UpdateAmount, so
 * the amount text refreshes when that field changes. It then builds one AccelerateRowVM per listed
 * consumable, and all rows share one updateProgress delegate. That delegate either hands the
 * choice to onConfirm or consumes the item through ItemService and reports the result.
 */
namespace ViewModel {
	using Model;
	using Model.Game;
	using Model.Item;
	using Model.SubMap;

	using Service;

	using UnityEngine;

	using Humanizer;
	using System.Collections.Generic;
	using System.Linq;




	using View;

	[ViewModel(typeof(PanelUseConsumableView))]
	public class PanelUseConsumableVM : MainTopPopupVM
	{
        private ThingType _thingType;
        private UsrFleetPos _usrFleetPos;
        private string _title = "title";
        private string _amount = string.Empty;
        /// <summary>
        /// Set in UpdateContent and read by both UpdateAmount and the purchase delegate, so
        /// UpdateAmount relies on UpdateContent having run first.
        /// </summary>
        Model.Game.UsrGameAccount acc = null;
        /// <summary>
        /// UpdateContent appends rows here, and Dispose closes each one.
        /// </summary>
        private List<AccelerateRowVM> _accelerateRows = new List<AccelerateRowVM>();
        /// <summary>
        /// With no bundle the panel stays empty until UpdateContent is called directly.
        /// </summary>
        public PanelUseConsumableVM(VMBundle parameterBundle = null) {
            if(parameterBundle != null) {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
        }

        /// <summary>
        /// Each setter goes through SetProperty so the bound view is notified, and the lambda names
        /// the changed property.
        /// </summary>
        public string title
        {
            get {return _title;}
            set
            {
                SetProperty(ref _title, value, () => title);
            }
        }
        public string amount
        {
            get { return _amount; }
            set
            {
                SetProperty(ref _amount, value, () => amount);
            }
        }
        public ThingType thingType
        {
            get { return _thingType; }
            set
            {
                SetProperty(ref _thingType, value, () => thingType);
            }
        }
        public UsrFleetPos usrFleetPos
        {
            get { return _usrFleetPos; }
            set
            {
                SetProperty(ref _usrFleetPos, value, () => usrFleetPos);
            }
        }
        public List<AccelerateRowVM> accelerateRows
        {
            get { return _accelerateRows; }
            set
            {
                SetProperty(ref _accelerateRows, value, () => accelerateRows);
            }
        }

        /// <summary>
        /// When this is non-null, picking a row passes the choice to it and closes the panel
        /// instead of consuming the item.
        /// </summary>
        event System.Action<string, bool> onConfirm;  // (consumableId, byGem)

        public void UpdateContent(Parameters parameters) {
            thingType = parameters.thingType;
            usrFleetPos = parameters.usrFleetPos;
            onConfirm = parameters.onConfirm;
            title = ItemService.GetNameByThingType(thingType);
            // 各种类型的货币添加事件回调
            acc = GameAccountService.GetUsrGameAccount();
            // Only the field matching the type is bound. InstantArrive binds the fleet's timeLeft
            // only when a fleet position was given, and any type not listed gets no live refresh.
            switch (thingType)
            {
                case Model.ThingType.Money:
                    Bind(acc, g => g.money, UpdateAmount);
                    break;
                case Model.ThingType.Gem:
                    Bind(acc, g => g.gemCount, UpdateAmount);
                    break;
                case Model.ThingType.Resource1:
                    Bind(acc, g => g.resource1, UpdateAmount);
                    break;
                case Model.ThingType.Resource2:
                    Bind(acc, g => g.resource2, UpdateAmount);
                    break;
                case Model.ThingType.Resource3:
                    Bind(acc, g => g.resource3, UpdateAmount);
                    break;
                case Model.ThingType.RefillEnergy:
                    Bind(acc, g => g.energy, UpdateAmount);
                    break;
                case Model.ThingType.Shield:
                    Bind(acc, g => g.timeLeftForShield, UpdateAmount);
                    break;
                case Model.ThingType.InstantArrive:
                    if(usrFleetPos != null) {
                        Bind(usrFleetPos, g => g.timeLeft, UpdateAmount);
                    }
                    break;
                default:
                    break;
            }

            // Runs once up front so the amount shows before any bound field changes.
            UpdateAmount();
            // Configs are sorted by repoId parsed as an integer, so ids "10", "2", "1" come out 1,
            // 2, 10 rather than in string order. A repoId that is not numeric makes int.Parse
            // throw here.
            var allConsumable = ItemService.GetAllCfgConsumableByType(thingType).OrderBy(e => int.Parse(e.repoId));
            // Maps repoId to the stack count the player owns.
            var items = ItemService.GetAllUsrConsumable();

            PanelProgressVM.UpdateProgressDelegate updateProgress = (consumableId, stack, byGem) => {
                // A gem purchase compares the level-0 gem price with the account's gems before
                // anything else. With too few gems it shows a message and stops, so neither
                // onConfirm nor Consume runs.
                if (byGem )
                {
                    if (acc.gemCount < ItemService.GetCfgThingByCfgId(consumableId).Level(0).gemCount)
                    {
                        MessageVM.CreateMessage("Info", "not enough gem", "OK", null);
                        return;
                    }
                }
                // The caller's callback takes the place of consumption here, and the panel closes
                // right away.
                if (onConfirm != null) {
                    onConfirm(consumableId, byGem);
                    Close();
                    return;
                }

                ItemService.Consume(consumableId, stack, byGem, delegate (bool status) {
                    // These AutoPlayVM callbacks run for their types whether the consume succeeded
                    // or failed.
                    if (thingType == Model.ThingType.RefillEnergy)
                    {
                        Instance<AutoPlayVM>().RefillEnergyCallback(status);
                    } else if (thingType == Model.ThingType.Money)
                    {
                        Instance<AutoPlayVM>().BuyMoneyCallback(status);
                    }
                    else if (thingType == Model.ThingType.Resource1)
                    {
                        Instance<AutoPlayVM>().BuyRes1Callback(status);
                    }
                    else if (thingType == Model.ThingType.Resource2)
                    {
                        Instance<AutoPlayVM>().BuyRes2Callback(status);
                    }
                    else if (thingType == Model.ThingType.Resource3)
                    {
                        Instance<AutoPlayVM>().BuyRes3Callback(status);
                    }
                    if (!status) {

                        // On failure the message text comes from ItemService.status.
                        MessageVM.CreateMessage("Error", ItemService.status, "OK", null);
                    }
                    else
                    {
                        if (thingType == Model.ThingType.Shield)
                        {
                            // The account is fetched again so shieldEndAt reflects the shield just
                            // applied.
                            Model.Game.UsrGameAccount account = GameAccountService.GetUsrGameAccount();
                            string msg = string.Format(Language.Get( "Your fleets will be free from attack until {0} {1}."), TimeService.ToLocalTime(account.shieldEndAt).ToShortDateString(), TimeService.ToLocalTime(account.shieldEndAt).ToShortTimeString());
                            MessageVM.CreateMessage("Info", msg, "OK", null);
                        }
                        // Only refill and shield close the panel on success; the other types stay
                        // open so more can be used.
                        if (thingType == Model.ThingType.RefillEnergy || thingType == Model.ThingType.Shield)
                        {
                            Close();
                        }
                        
                    }
                });
            };

            foreach(var e in allConsumable) {
                // Items the player does not own count as a stack of 0.
                var stack = items.GetValueOrDefault(e.repoId, 0);
                // Unowned items are filtered by their level-0 value. Shields whose value equals
                // 28800 or 14400 are skipped, and money or resource items under 15000 are skipped.
                // For example, an unowned Resource1 item worth 10000 is hidden, while an owned one
                // is always shown. Other types are never filtered.
                if (stack == 0)
                {
                    switch (e.thingType)
                    {
                        case ThingType.Shield:
                            var cValue = (int)e.Level(0).vals.GetValueOrDefault(Model.VarType.Shield, 0.0);
                            if (cValue == 8 * 3600 || cValue == 4 * 3600) continue;
                            break;
                        case ThingType.Resource1:
                            if (e.Level(0).vals.GetValueOrDefault(Model.VarType.Resource1, 0.0) < 15000) continue;
                            break;
                        case ThingType.Resource2:
                            if (e.Level(0).vals.GetValueOrDefault(Model.VarType.Resource2, 0.0) < 15000) continue;
                            break;
                        case ThingType.Resource3:
                            if (e.Level(0).vals.GetValueOrDefault(Model.VarType.Resource3, 0.0) < 15000) continue;
                            break;
                        case ThingType.Money:
                            if (e.Level(0).vals.GetValueOrDefault(Model.VarType.Money, 0.0) < 15000) continue;
                            break;
                    }
                }
                var lvl = e.Level(0);
                // Missing speed-up entries count as 0, so values of 300, 0 and 600 give a
                // totalBoost of 900.
                double totalBoost = (lvl.vals.GetValueOrDefault(Model.VarType.MapSpeedUp, 0.0) + lvl.vals.GetValueOrDefault(Model.VarType.TechSpeedUp, 0.0) + lvl.vals.GetValueOrDefault(Model.VarType.SpeedUp, 0.0));
                // Every row gets the same delegate and the shared account.
                accelerateRows.Add(AccelerateRowVM.Create(e, false, AccelerateRowVM.State.ConsumeOrBuy,  false, totalBoost, updateProgress, null, acc, null, null));
            }
        }

        

        /// <summary>
        /// Rebuilds the amount text for the current thing type from the account or fleet fields.
        /// </summary>
        void UpdateAmount() {
            switch (thingType) {
                case ThingType.Money:
                    // The cap is shown only when it is positive and otherwise the literal "1" is
                    // used. For example, money 12500 with cap 0 formats through Humanizer's
                    // ToMetric as "12.5k/1".
                    amount = string.Format("{0}/{1}", ((double)acc.money).ToMetric(), acc.Val(VarType.MoneyCap) > 0 ? acc.Val(VarType.MoneyCap).ToMetric():"1");
                    break;
                case ThingType.Gem:
                    amount = ((double)acc.gemCount).ToMetric();
                    break;
                case ThingType.Resource1:
                    amount = string.Format("{0}/{1}", ((double)acc.resource1).ToMetric(),acc.Val(VarType.Res1Cap) > 0 ? acc.Val(VarType.Res1Cap).ToMetric():"1");
                    break;
                case ThingType.Resource2:
                    amount = string.Format("{0}/{1}", ((double)acc.resource2).ToMetric(),acc.Val(VarType.Res2Cap) > 0 ? acc.Val(VarType.Res2Cap).ToMetric():"1");
                    break;
                case ThingType.Resource3:
                    amount = string.Format("{0}/{1}", ((double)acc.resource3).ToMetric(),acc.Val(VarType.Res3Cap) > 0 ? acc.Val(VarType.Res3Cap).ToMetric():"1");
                    break;
                case ThingType.RefillEnergy:
                    amount = string.Format("{0}/{1}", ((double)acc.energy).ToMetric(), acc.EnergyCap().ToMetric());
                    break;
                case ThingType.Shield:
                    // An empty time string means no shield is active.
                    if(acc.timeLeftForShield==string.Empty)
                    {
                        amount = Language.Get("Shield Off");
                    }
                    else
                    {
                        // The bracketed codes are colour markup around the remaining time.
                        amount = string.Format("{0}:[00ff00]{1}[-]", Language.Get("Shield ends at"),  acc.timeLeftForShield);
                    }
                    break;
                case ThingType.InstantArrive:
                    // For a mothership position, or when there is no fleet, amount keeps its
                    // earlier value.
                    if(usrFleetPos != null && usrFleetPos.posType != PosType.Mothership) {
                        amount = string.Format(Language.Get("{0} will arrive in {1}."), FleetService.GetFleetName(usrFleetPos.fleetType), usrFleetPos.timeLeft);
                    }
                    break;
            }
        }

        /// <summary>
        /// Rows are closed before base cleanup so each one releases its own view.
        /// </summary>
        public override void Dispose() {
            foreach(var e in accelerateRows) {
                e.Close();
            }
            base.Dispose();
        }

        /// <summary>
        /// Both optional arguments default to null. Without a fleet position, InstantArrive shows
        /// no amount, and without a callback, rows consume items directly.
        /// </summary>
        public static PanelUseConsumableVM Create(ThingType thingType, UsrFleetPos kUsrFleetPos = null, System.Action<string, bool>  kOConfirm= null ) {
            var bundle = new VMBundle();
            var parameters = new Parameters(){ thingType= thingType, usrFleetPos= kUsrFleetPos, onConfirm= kOConfirm };
            bundle.Write(parameters);
            return BaseVM.CreateViewModel<PanelUseConsumableVM>(bundle);
        }

        /// <summary>
        /// Carries the creation arguments through the VMBundle into the constructor.
        /// </summary>
        public class Parameters {
            public ThingType thingType;
            public UsrFleetPos usrFleetPos;
            public System.Action<string, bool> onConfirm; // (consumableId, byGem)
        }
	}
}
