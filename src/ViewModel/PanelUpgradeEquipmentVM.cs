/*
 * Drives an upgrade panel for one equipment item. It holds the equipment's config and an optional
 * user record, picks a level config from the user's star count, and fills the view with
 * requirement rows, costs, time, a gem price and before/after stat lines. Create packs the config
 * and user record into a bundle, and the constructor unpacks it before choosing the level config.
 * AssignResultHelper reads star, currentLevel and nextLevel, which AssignReqHelper sets, so its
 * output is only right once AssignReqHelper has run. Cancel, SpeedUp and the callbacks act on the
 * same user record.
 */
using Model;
using Model.Game;
using Model.Item;
using UnityEngine;

namespace ViewModel
{
    /// <summary>
    /// View model for the upgrade routine of an equipment.
    /// </summary>
    [ViewModel(typeof(View.PanelUpgradeEquipmentView))]
    public class PanelUpgradeEquipmentVM : PanelCreateVM
    {
        /// <summary>
        /// Carries the config and user record through the VMBundle from Create to the constructor;
        /// usrThing may be null when the player does not own the equipment.
        /// </summary>
        public class Parameters
        {
            public CfgEquipment cfgThing;
            public UsrEquipment usrThing;
        }

        private UsrEquipment _usrThing;

        /// <summary>
        /// The user equipment represented by this view.
        /// </summary>
        public UsrEquipment usrThing
        {
            get
            {
                return this._usrThing;
            }

            set
            {
                // SetProperty stores the value and raises change notice under the name taken from
                // the lambda, so bound view fields refresh; the other setters work the same way.
                this.SetProperty(ref this._usrThing, value, () => this.usrThing);
            }
        }

        private CfgEquipment _cfgThing;

        /// <summary>
        /// The equipment configuration represented by this view.
        /// </summary>
        public CfgEquipment cfgThing
        {
            get
            {
                return this._cfgThing;
            }

            set
            {
                this.SetProperty(ref this._cfgThing, value, () => this.cfgThing);
            }
        }

        /// <summary>
        /// Level config for the current star; chosen once in the constructor and then read by
        /// UpdateUnlock, AssignReqHelper and AssignResultHelper.
        /// </summary>
        private CfgThingLevel _cfgThingLevel;

        public CfgThingLevel cfgThingLevel
        {
            get
            {
                return this._cfgThingLevel;
            }

            set
            {
                this.SetProperty(ref this._cfgThingLevel, value, () => this.cfgThingLevel);
            }
        }

        private int _star;

        public int star
        {
            get
            {
                return this._star;
            }

            set
            {
                this.SetProperty(ref this._star, value, () => this.star);
            }
        }

        private string _starSprite;

        public string starSprite
        {
            get
            {
                return this._starSprite;
            }

            set
            {
                this.SetProperty(ref this._starSprite, value, () => this.starSprite);
            }
        }

        /// <summary>
        /// The six-slot arrays match the six stat rows that AssignResultHelper writes. cfgThing
        /// must be set by the bundle, since both branches below dereference it.
        /// </summary>
        public PanelUpgradeEquipmentVM(VMBundle parameterBundle = null) : base(null)
        {
            this.titleResult = new string[6];
            this.result = new string[6];
            this.iconResult = new string[6];

            if (parameterBundle != null)
            {
                // Must run before the level lookup below, since that reads cfgThing and usrThing.
                this.UpdateContent(parameterBundle.Read<Parameters>());
            }

            // The level index is star minus one, floored at 0: star 3 reads Level(2), while star 0
            // or 1 reads Level(0). A config with a single level id always uses Level(0), whatever
            // the star.
            if (this.usrThing == null)
            {
                this.cfgThingLevel = this.cfgThing.Level(0);
            }
            else
            {
                if (this.cfgThing.thingLevelIds.Length == 1)
                {
                    this.cfgThingLevel = this.cfgThing.Level(0);
                }
                else
                {
                    this.cfgThingLevel = this.cfgThing.Level(Mathf.Max(0, this.usrThing.star - 1));
                }

            }

            // Runs last, after cfgThing, usrThing and cfgThingLevel are all set.
            this.AssignAndBind();
        }

        public static PanelUpgradeEquipmentVM Create(CfgEquipment kCfgThing, UsrEquipment kUsrThing)
        {
            var b = new VMBundle();
            var p = new Parameters()
            {
                cfgThing = kCfgThing,
                usrThing = kUsrThing,
            };
            b.Write(p);
            return CreateViewModel<PanelUpgradeEquipmentVM>(b);
        }

        public void UpdateContent(Parameters parameters)
        {
            this.cfgThing = parameters.cfgThing;
            this.usrThing = parameters.usrThing;
        }

        /// <summary>
        /// Starts unlocked and ANDs in each requirement of the level config, stopping at the first
        /// unmet one; an empty reqDict leaves the panel unlocked.
        /// </summary>
        protected override void UpdateUnlock()
        {
            this.unlocked = true;
            var gameAccount = Service.GameAccountService.GetUsrGameAccount();
            foreach (var pair in this.cfgThingLevel.reqDict)
            {
                bool cond = CfgThingLevel.IsRequirementFullfilled(pair.Key, pair.Value, gameAccount);
                this.unlocked = this.unlocked && cond;
                if (!this.unlocked)
                {
                    break;
                }
            }
        }

        protected override void AssignReqHelper()
        {
            // Without a user record the panel shows a fresh item: star 0, upgrading from level 0
            // to 1, with the first levelMax entry as the cap.
            if (this.usrThing == null)
            {
                this.star = 0;
                currentLevel = 0;
                nextLevel = 1;
                this.level = string.Format("0/{0}", this.cfgThing.levelMax[0]);
            }
            else
            {
                this.star = this.usrThing.star;
                // levelMax is indexed by star minus one, floored at 0, as in the constructor.
                // nextLevel is clamped to that cap: at level 10 with a cap of 10, nextLevel stays
                // 10, so current and next are equal.
                var levelMax = this.cfgThing.levelMax[Mathf.Max(0, this.usrThing.star - 1)];
                this.level = string.Format("{0}", this.usrThing.level);
                this.currentLevel = (int)this.usrThing.level;
                this.nextLevel = Mathf.Clamp((int)this.usrThing.level + 1, 0, levelMax);
                // Binds progress and remaining time to the user record, so the view follows an
                // upgrade already in progress.
                this.BindValue<UsrEquipment, float>(this.usrThing, c => c.progress, () => this.progress);
                this.BindValue<UsrEquipment, string>(this.usrThing, c => c.timeToFinishProgress, () => this.progressTime);
            }

            this.starSprite = Service.ItemService.GetStarSprite(this.star);

            //Assignment data.
            this.title = this.cfgThing.name;
            this.icon = this.cfgThing.icon;

            //Assigment requirement.
            if (!this.requirementAssigned)
            {
                this.requirementAssigned = true;
                var bundle = new VMBundle();

                this.unlocked = true;
                var gameAccount = Service.GameAccountService.GetUsrGameAccount();
                // One row per requirement. The title is prefixed with a color code chosen by
                // whether it is met, and this pass also recomputes unlocked the way UpdateUnlock
                // does, but without stopping early.
                foreach (var pair in this.cfgThingLevel.reqDict)
                {
                    bool cond = CfgThingLevel.IsRequirementFullfilled(pair.Key, pair.Value, gameAccount);
                    this.unlocked = this.unlocked && cond;
                    string color = cond ? "00ff00" : "ff0000";

                    bundle = new VMBundle();
                    var thingCfg = Service.FarmService.GetCfgThing(pair.Key);
                    var reqParam = new RequirementRowVM.Parameters
                    {
                        thingType = thingCfg.thingType,
                        requiredValue = pair.Value,
                        icon = string.Empty,
                        title = $"[{color}]{thingCfg.name}",
                        content = $"{Language.Get("lv")} {pair.Value}",
                        tick = cond,
                        command = null
                    };
                    bundle.Write(reqParam);
                    this.reqRowVms.Add(BaseVM.CreateViewModel<RequirementRowVM>(bundle));
                }

                // Resource costs are the level config's base amounts times a factor for the next
                // level and star, cast to long. Each row is compared with the account's current
                // stock and given its own add action.
                var required = CfgThing.ReqForUpgradeShip(this.nextLevel, this.star);
                this.AddReqHelper(ThingType.Money, "Money", "v7_icon_res1", (long)(this.cfgThingLevel.money * required), gameAccount.money, this.AddMoney);
                this.AddReqHelper(ThingType.Resource1, "Energy", "v7_icon_res2", (long)(this.cfgThingLevel.resource1 * required), gameAccount.resource1, this.AddRes1);
                this.AddReqHelper(ThingType.Resource2, "Metal", "v7_icon_res3", (long)(this.cfgThingLevel.resource2 * required), gameAccount.resource2, this.AddRes2);
                this.AddReqHelper(ThingType.Resource3, "Dark Matter", "v7_icon_res4", (long)(this.cfgThingLevel.resource3 * required), gameAccount.resource3, this.AddRes3);
            }

            this.build = Language.Get("Upgrade");
            this.instantBuild = Language.Get("Instant Finish");
            // Base time times the upgrade factor, divided by 60, gives the value that is formatted
            // for display and priced in gems. The free acceleration is divided by 60 the same way
            // before it is subtracted.
            var timeNeeded = this.cfgThingLevel.time * CfgThing.TimeNeededForUpgrade(this.nextLevel, this.star) / 60f;
            this.time = Helpers.FormatTime(timeNeeded);
            var freeAcceleration = Service.GameAccountService.GetFreeAceleration();
            this.gem = string.Format("{0:N0}", CfgThing.SpeedUpGemCost(timeNeeded - freeAcceleration / 60));
        }

        protected override void AssignResultHelper()
        {
            var gameAccount = Service.GameAccountService.GetUsrGameAccount();
            // Multipliers for the current and next level at the same star. Each stat is scaled by
            // both to show a before -> after pair.
            var currentValue = CfgThing.ValueOfShipMultiple(this.currentLevel, this.star);
            var upgradeValue = CfgThing.ValueOfShipMultiple(this.nextLevel, this.star);
            var currentPercent = CfgThing.PercentValueOfShipMultiple(this.currentLevel, this.star);
            var upgradePercent = CfgThing.PercentValueOfShipMultiple(this.nextLevel, this.star);
            double value = 0;
            this.iconResult[0] = string.Empty;
            this.titleResult[0] = Language.Get("ATK");
            value = this.cfgThing.Atk(gameAccount);
            // Example: a base ATK of 200 with multipliers 1.5 and 1.6 gives "300", then "->320" in
            // the color tag. Both values are cast to int first, so fractions are dropped.
            this.result[0] = string.Format("{0}[00FF00]->{1:N0}[-]", (int)(value * currentValue), (int)(value * upgradeValue));
            this.iconResult[1] = string.Empty;
            this.titleResult[1] = Language.Get("DEF");
            value = this.cfgThing.Def(gameAccount);
            this.result[1] = string.Format("{0}[00FF00]->{1:N0}[-]", (int)(value * currentValue), (int)(value * upgradeValue));
            this.iconResult[2] = string.Empty;
            this.titleResult[2] = Language.Get("SP");
            value = this.cfgThing.Hp(gameAccount);
            this.result[2] = string.Format("{0}[00FF00]->{1:N0}[-]", (int)(value * currentValue), (int)(value * upgradeValue));
            this.iconResult[3] = string.Empty;
            this.titleResult[3] = Language.Get("Crit. Hit");
            value = this.cfgThing.CriticHitChance();
            this.result[3] = string.Format("{0}[00FF00]->{1:N0}[-]", (int)(value * currentValue), (int)(value * upgradeValue));
            this.iconResult[4] = string.Empty;
            this.titleResult[4] = Language.Get("Crit. Hit Chance");
            value = this.cfgThing.CriticHitChance();
            // This row uses the percent multipliers and P2 format instead of integer casts, so a
            // base of 0.1 with 0.5 and 0.6 shows 5.00% -> 6.00%.
            this.result[4] = string.Format("{0:P2}[00FF00]->{1:P2}[-]", value * currentPercent, value * upgradePercent);
            this.iconResult[5] = string.Empty;
            this.titleResult[5] = Language.Get("Randomess");
            value = this.cfgThing.RandomC();
            this.result[5] = string.Format("{0}[00FF00]->{1:N0}[-]", (int)(value * currentValue), (int)(value * upgradeValue));
        }

        public override void BuildInstant()
        {
            // The same PlayerPrefs key is handed to the confirm dialog below. Once it holds 1, the
            // gem prompt is skipped and the purchase goes straight through.
            if (PlayerPrefs.GetInt("Auto Gem Confirm", 0) == 1)
            {
                this.BuildInstantConfirmed();
                return;
            }

            var b = new VMBundle();
            var sParam = new PanelConfirmGemBldgVM.Parameters()
            {
                message = string.Format(Language.Get("Do you want to use {0} Gems to buy this?"), this.gem),
                playerPrefKey = "Auto Gem Confirm",
                kAction = this.BuildInstantConfirmed,
            };
            b.Write(sParam);
            this.confirmGemVm = CreateViewModel<PanelConfirmGemBldgVM>(b);
        }

        private void BuildInstantConfirmed()
        {
        }

        public override void Build()
        {
        }

        /// <summary>
        /// Shared result handler. On failure it shows the ship service's status text; on success it
        /// closes the first open PanelBsDetailVM, if any.
        /// </summary>
        private void BuildCallback(bool status)
        {
            if (!status)
            {
                MessageVM.CreateMessage("Error", Service.ShipService.status, "OK", null, false);
            }
            else
            {
                var popup = VMManager.ResolveSingle<PanelBsDetailVM>(delegate (PanelBsDetailVM element) { return !element.closed; });
                if (popup != null)
                {
                    popup.Close();
                }
            }
        }

        public override void SpeedUp()
        {
            // Requires a user record; opens the acceleration popup keyed by the item's config id.
            this.popupVm = PanelThingProgressVM.CreateAccelerate(this.usrThing.cfgThingId);
        }

        public override void Cancel()
        {
            // The confirmation appears only while the item is upgrading; in any other state Cancel
            // does nothing.
            if (this.usrThing.status == BuildingStatus.Upgrading)
            {
                MessageVM.CreateMessage("Notice", "Are you sure to cancel researching this?", "OK", this.CancelConfirmed, false);
            }
        }

        public void CancelConfirmed()
        {
            // Passes BuildCallback, so a failed cancel shows the service status and a successful
            // one closes the open detail panel.
            Service.FarmService.CancelProgress(string.Empty, this.cfgThing.thingType, this.usrThing.cfgThingId, this.BuildCallback, true);
        }

        public override void Dispose()
        {
            // Before this panel is torn down, it asks a PanelBsDetailVM, if one resolves, to
            // display its model again.
            var popupVm = VMManager.ResolveSingle<PanelBsDetailVM>();
            if (popupVm != null)
            {
                popupVm.DisplayModel();
            }

            base.Dispose();
        }
    }
}
