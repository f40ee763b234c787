/*
 * Drives a research panel for one tech node, built on PanelCreateVM. The constructor reads a
 * Parameters bundle holding a tree node, an optional owned thing and a highlight flag, sets the
 * status, then calls AssignAndBind. The overridden helpers take their level text, requirement
 * rows, resource and consumable costs, research time and gem price from the config level at the
 * player's current level, using level 0 when nothing is owned, and list the attribute changes of
 * the upgrade. Build and BuildInstant refuse while another research runs and otherwise ask the
 * farm service to build. Their results go to BuildCallback, which shows an error or closes a
 * panel, and in both cases passes the outcome to the auto-play view model.
 */
using System.Collections.Generic;
using Model;
using Model.Farm;
using Model.Game;
using Model.Item;
using View;

namespace ViewModel
{
    [ViewModelAttribute(typeof (PanelCreateTechView))]
    public class PanelCreateTechVM : PanelCreateVM
    {
        /// <summary>
        /// Passes null to the base and reads the bundle here instead. UpdateContent has to run
        /// before the status check and AssignAndBind, because both use usrThing and cfgThing.
        /// </summary>
        public PanelCreateTechVM(VMBundle parameterBundle = null)
            : base(null)
        {
            if (parameterBundle != null) 
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }

            // An owned thing keeps its own status; with no owned thing the panel starts Idle.
            if (this.usrThing != null) {
                this.status = usrThing.status;
            }else {
                this.status = BuildingStatus.Idle;
            }

            this.AssignAndBind();
        }

        /// <summary>
        /// Null when the player owns no level of this tech; every helper below branches on that.
        /// </summary>
        private UsrThing _usrThing;

        public UsrThing usrThing
        {
            get
            {
                return this._usrThing;
            }
            set
            {
                this.SetProperty(ref _usrThing, value, () => usrThing);
            }
        }

        private CfgTreeNode _cfgTreeNode;

        public CfgTreeNode cfgTreeNode
        {
            get
            {
                return this._cfgTreeNode;
            }
            set
            {
                this.SetProperty(ref _cfgTreeNode, value, () => cfgTreeNode);
            }
        }

        private CfgThing _cfgThing;

        public CfgThing cfgThing
        {
            get
            {
                return this._cfgThing;
            }
            set
            {
                this.SetProperty(ref _cfgThing, value, () => cfgThing);
            }
        }

        /// <summary>
        /// Set by UpdateUnlock to owned level divided by levelMax[0], so level 3 of 10 gives 0.3,
        /// and 0 when nothing is owned.
        /// </summary>
        private float _levelProgress;

        public float levelProgress
        {
            get
            {
                return this._levelProgress;
            }

            set
            {
                this.SetProperty(ref _levelProgress, value, () => levelProgress);
            }
        }

        private CfgThingLevel _cfgNextLevel;
        public CfgThingLevel cfgNextLevel
        {
            get
            {
                return _cfgNextLevel;
            }

            set
            {
                SetProperty(ref _cfgNextLevel, value, () => this.cfgNextLevel);
            }
        }

        private CfgThingLevel _cfgCurrentLevel;
        public CfgThingLevel cfgCurrentLevel
        {
            get
            {
                return _cfgCurrentLevel;
            }

            set
            {
                SetProperty(ref _cfgCurrentLevel, value, () => this.cfgCurrentLevel);
            }
        }

        /// <summary>
        /// cfgThing comes from the tree node rather than from the parameters directly, so
        /// parameters.cfgTreeNode must be non-null.
        /// </summary>
        public void UpdateContent(Parameters parameters)
        {
            this.cfgTreeNode = parameters.cfgTreeNode;
            this.usrThing = parameters.usrThing;
            this.cfgThing = this.cfgTreeNode.thing;
            this.highlight = parameters.highlight;
        }
     
        /// <summary>
        /// Does nothing while inProgress. unlocked starts true and becomes false at the first unmet
        /// requirement of the current level, which ends the loop; an empty reqDict leaves it
        /// unlocked.
        /// </summary>
        protected override void UpdateUnlock()
        {
            if (inProgress) return;

            CfgThingLevel currentLevel = null;

            if (usrThing == null)
            {
                currentLevel = cfgThing.Level(0);
            }
            else
            {
                currentLevel = cfgThing.Level(usrThing.level);
            }

            this.unlocked = true;

            if (usrThing == null)
            {
                levelProgress = 0;
            }
            else 
            {
                // Both operands are cast to float, so 3 of 10 yields 0.3 and not the 0 that
                // integer division would give.
                levelProgress = ((float) usrThing.level) / ((float) this.cfgThing.levelMax[0]);
            }

            UsrGameAccount account = Service.GameAccountService.GetUsrGameAccount();

            foreach (var pair in currentLevel.reqDict)
            {
                bool fulfilled = CfgThingLevel.IsRequirementFullfilled(pair.Key, pair.Value, account);
                this.unlocked = this.unlocked && fulfilled;

                if (!this.unlocked)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Fills the display fields from the level config that matches the owned level. A thing
        /// that isn't owned shows "0/max" with next level 1.
        /// </summary>
        protected override void AssignReqHelper()
        {
            CfgThingLevel cfgCurrentLevel = null;
            if (usrThing == null)
            {
                this.currentLevel = 0;
                this.nextLevel = 1;
                this.level = "0/" + cfgThing.levelMax[0];
                cfgCurrentLevel = cfgThing.Level(0);
            }
            else
            {
                cfgCurrentLevel = cfgThing.Level(usrThing.level);
                this.level = usrThing.level + "/" + cfgThing.levelMax[0];
                this.currentLevel = usrThing.level;
                // The clamp keeps nextLevel inside the config range: at level 10 of 10 it stays 10
                // instead of becoming 11.
                this.nextLevel = UnityEngine.Mathf.Clamp(usrThing.level + 1, 0, cfgThing.levelMax[0]);
                // Progress and remaining time are bound to the owned thing, not copied, so the
                // panel follows its updates.
                this.BindValue(usrThing, (c) => c.progress, () => this.progress);
                this.BindValue(usrThing, (c) => c.timeToFinishProgress, () => progressTime);
            }

            this.title = cfgThing.name;
            this.icon = cfgThing.icon;

            // The requirementAssigned flag means requirement rows are built only on the first
            // call; without it, repeated calls would add duplicate rows to reqRowVms.
            if (!this.requirementAssigned && cfgCurrentLevel != null)
            {
                this.requirementAssigned = true;
                VMBundle vmBundle = new VMBundle();

                unlocked = true;
                UsrGameAccount account = Service.GameAccountService.GetUsrGameAccount();
                foreach (var pair in cfgCurrentLevel.reqDict)
                {
                    bool fulfilled = CfgThingLevel.IsRequirementFullfilled(pair.Key, pair.Value, account);
                    this.unlocked = this.unlocked && fulfilled;

                    // A colour code goes in front of the title, green when met and red when not,
                    // giving a title such as "[ff0000]" followed by the localized name.
                    string req = fulfilled ? "00ff00" : "ff0000";
                    vmBundle = new VMBundle();
                    // This local shadows the field and holds the config of the required thing, not
                    // of this tech.
                    CfgThing cfgThing = Service.FarmService.GetCfgThing(pair.Key);
                    RequirementRowVM.Parameters reqParameters = new RequirementRowVM.Parameters
                    {
                        thingType = cfgThing.thingType,
                        requiredValue = pair.Value,
                        icon = string.Empty,
                        title = "[" + req + "]" + Language.Get(cfgThing.name),
                        content = Language.Get("lv") + " " + pair.Value,
                        tick = fulfilled,
                        command = null
                    };
                    vmBundle.Write(reqParameters);
                    this.reqRowVms.Add(CreateViewModel<RequirementRowVM>(vmBundle));
                }

                // Adds one cost row for each of the four account resources. Each row gets the
                // amount this level needs, the amount the account holds and a top-up action.
                this.AddReqHelper(ThingType.Money, "Money", "v7_icon_res1", cfgCurrentLevel.money, account.money, this.AddMoney);
                this.AddReqHelper(ThingType.Resource1, "Energy", "v7_icon_res2", cfgCurrentLevel.resource1, account.resource1, this.AddRes1);
                this.AddReqHelper(ThingType.Resource2, "Metal", "v7_icon_res3", cfgCurrentLevel.resource2, account.resource2, this.AddRes2);
                this.AddReqHelper(ThingType.Resource3, "Dark Matter", "v7_icon_res4", cfgCurrentLevel.resource3, account.resource3, this.AddRes3);

                if (cfgCurrentLevel.consumeDict != null)
                {
                    foreach (var pair in cfgCurrentLevel.consumeDict)
                    {
                        // Consumables with no positive cost are skipped. A consumable the account
                        // has never held counts as 0 owned.
                        if (pair.Value <= 0)
                        {
                            continue;
                        }

                        var cfg = RepositoryDao<CfgThing>.Get(pair.Key);
                        if (cfg != null)
                        {
                            int playerAmount = 0;
                            if (account.consumableDict.ContainsKey(pair.Key))
                                playerAmount = account.consumableDict[pair.Key];
                            // cfg is declared inside the loop body, so each row's action captures
                            // its own config id.
                            AddReqHelper(cfg.thingType, cfg.name, cfg.icon, pair.Value, playerAmount, () => AddResource(cfg.repoId));
                        }
                    }
                }
                
            }

            this.build = Language.Get("Research");
            this.instantBuild = Language.Get("Instant Finish");

            // The base time is divided by one plus the research speed multiplier. For example,
            // 3600 with a multiplier of 0.5 becomes 2400, and FormatTime receives 2400 / 60 = 40.
            double time = cfgCurrentLevel.time / (1 + Service.GameAccountService.GetAttribute(VarType.ResearchSpdMult));
            this.time = Helpers.FormatTime(time / 60);

            // The gem price gets the same reduction, is truncated by the int cast and formatted
            // with group separators: 150 becomes 100.
            this.gem = string.Format("{0:N0}", (int)(cfgCurrentLevel.gemCount / (1 + Service.GameAccountService.GetAttribute(VarType.ResearchSpdMult))));
        }

        /// <summary>
        /// Builds three parallel arrays (icon, name and formatted change) for the attributes of the
        /// upgrade. The first pass skips the production caps, Might and ProductionCdr, and the
        /// second pass adds Might, so Might always comes last.
        /// </summary>
        protected override void AssignResultHelper()
        {
            var cfgNextLevel = cfgThing.Level(this.nextLevel - 1);
            // With nextLevel 3, the two configs compared are Level(1) and Level(2). With nextLevel
            // 1 there is no previous level, so null is passed.
            var cfgPrevNextLevel = this.nextLevel <= 1 ? null : cfgThing.Level(this.nextLevel - 2);

            var icons = new List<string>();
            var names = new List<string>();
            var results = new List<string>();

            // When a previous level exists, its keys decide which attributes are listed.
            var vals = nextLevel > 1 ? cfgPrevNextLevel.vals : cfgNextLevel.vals; 
            foreach (var pair in vals)
            {
                switch(pair.Key) {
                    case VarType.MoneyProdCap:
                    case VarType.Res1ProdCap:
                    case VarType.Res2ProdCap:
                    case VarType.Res3ProdCap:
                    case VarType.Might:
                    case VarType.ProductionCdr:
                        continue;
                }

                icons.Add(Service.FarmService.GetAttributeIcon(pair.Key));
                names.Add(Service.FarmService.GetAttributeName(pair.Key));
                results.Add(Service.FarmService.FormatAttributeUpgrade(pair.Key, cfgPrevNextLevel, cfgNextLevel));
            }

            foreach (var pair in vals)
            {
                switch(pair.Key) {
                    case VarType.Might:
                        icons.Add(Service.FarmService.GetAttributeIcon(pair.Key));
                        names.Add(Service.FarmService.GetAttributeName(pair.Key));
                        results.Add(Service.FarmService.FormatAttributeUpgrade(pair.Key, cfgPrevNextLevel, cfgNextLevel));
                        break;
                }
            }

            iconResult = icons.ToArray();
            titleResult = names.ToArray();
            result = results.ToArray();
        }

        /// <summary>
        /// When the "Auto Gem Confirm" preference is 1, the purchase goes ahead at once. Otherwise
        /// a confirmation panel shows the gem text from AssignReqHelper and stores the same key,
        /// then calls BuildInstantConfirmed.
        /// </summary>
        public override void BuildInstant()
        {
            UsrGameAccount account = Service.GameAccountService.GetUsrGameAccount();
            if (account.IsResearchInProgress()) 
            {
                AppVM.PlaySfx("sfx generic cancel");
                MessageVM.CreateMessage("Notice", "You have a project researching in progress", "OK", null);
                return;
            }

            AppVM.PlaySfx("sfx generic confirm");
            if (UnityEngine.PlayerPrefs.GetInt("Auto Gem Confirm", 0) == 1) {
                this.BuildInstantConfirmed();
                return;
            }

            var vmBundle = new VMBundle();
            var cfgNextLevel = cfgThing.Level(this.nextLevel - 1);
            PanelConfirmGemBldgVM.Parameters messageParameters = new PanelConfirmGemBldgVM.Parameters
            {
                message = string.Format(Language.Get("Do you want to use {0} Gems to buy this?"), gem),
                playerPrefKey = "Auto Gem Confirm",
                kAction = BuildInstantConfirmed
            };
            vmBundle.Write(messageParameters);
            this.confirmGemVm = BaseVM.CreateViewModel<PanelConfirmGemBldgVM>(vmBundle);
        }

        private void BuildInstantConfirmed()
        {
            // The fourth argument is true, which marks an instant build. Build passes false for
            // the same call.
            Service.FarmService.Build(string.Empty, cfgThing.thingType, cfgThing.repoId, true, BuildCallback);
        }

        public override void Build()
        {
            UsrGameAccount account = Service.GameAccountService.GetUsrGameAccount();
            if (account.IsResearchInProgress()) 
            {
                AppVM.PlaySfx("sfx generic cancel");
                MessageVM.CreateMessage("Notice", "You have a project researching in progress", "OK", null);
                return;
            }

            AppVM.PlaySfx("sfx generic confirm");
            Service.FarmService.Build(string.Empty, cfgThing.thingType, cfgThing.repoId, false, BuildCallback);
        }

        /// <summary>
        /// On failure it shows the farm service's status text. On success it closes the tech panel
        /// if one resolves, and otherwise closes this panel.
        /// </summary>
        void BuildCallback(bool status)
        {
            if (!status)
            {
                MessageVM.CreateMessage("Error", Service.FarmService.status, "OK", null);
            }
            else 
            {
                PanelTechVM techVM = VMManager.ResolveSingle<PanelTechVM>(null);
                if (techVM != null)
                {
                    techVM.Close();
                }
                else
                {            
                    this.Close();
                }
            }
            // Runs after both branches, so the auto-play view model hears of every outcome.
            BaseVM.Instance<AutoPlayVM>(true).ResearchCallback(status);
            
        }

        /// <summary>
        /// Needs an owned thing, because it reads usrThing.cfgThingId.
        /// </summary>
        public override void SpeedUp()
        {
            this.popupVm = PanelThingProgressVM.CreateAccelerate(this.usrThing.cfgThingId);
        }

        /// <summary>
        /// Only an Upgrading thing can be cancelled, and only after the Yes button calls
        /// CancelConfirmed.
        /// </summary>
        public override void Cancel()
        {
            if (usrThing.status == BuildingStatus.Upgrading)
            {
                MessageVM.CreateMessage("Warning!", "Are you sure to cancel", "Yes", CancelConfirmed, true, "No", null);
            }
        }

        public void CancelConfirmed()
        {
            // The cancel result also goes through BuildCallback, so a successful cancel closes
            // panels just as a successful build does.
            Service.FarmService.CancelProgress(string.Empty, cfgThing.thingType, usrThing.cfgThingId, BuildCallback, true);
        }

        /// <summary>
        /// The payload that callers write into the VMBundle passed to the constructor.
        /// </summary>
        public class Parameters
        {
            public CfgTreeNode cfgTreeNode;
            public UsrThing usrThing;
            public bool highlight;
        }
    }
}
