/*
 * Runs the build-or-upgrade panel for one building type, either at an empty position (no usrThing)
 * or for an existing one. The constructor takes Parameters from the bundle, copies the building's
 * status, binds through the base class and may open a story popup when resources are short.
 * AssignReqHelper finds the type's config and derives the level text, the next-level config,
 * requirement and cost rows, button labels, and a time and gem cost reduced by the construction
 * speed attribute. AssignResultHelper lists the attribute changes. Build and BuildInstant send
 * FarmService.Build, the instant path maybe behind a gem confirmation. BuildCallback then reports
 * the result and tells AutoPlayVM.
 */
using System.Collections.Generic;
using System.Linq;
using Model;
using Model.Farm;
using Model.Game;
using Model.Item;

namespace ViewModel
{
	[ViewModel(typeof(View.PanelCreateBldgView))]
	public class PanelCreateBldgVM : PanelCreateVM
	{
		public class Parameters
		{
			public ThingType thingType;
			public string positionId;
			public UsrThing usrThing;
			public bool highlight;
		}

		public ThingType buildingType
		{
			get { return _buildingType; }
			set { SetProperty(ref _buildingType, value, () => buildingType); }
		}

		public string positionId
		{
			get { return _positionId; }
			set { SetProperty(ref _positionId, value, () => positionId); }
		}

		public UsrThing usrThing
		{
			get { return _usrThing; }
			set { SetProperty(ref _usrThing, value, () => usrThing); }
		}

		public CfgThing cfgThing
		{
			get { return _cfgThing; }
			set { SetProperty(ref _cfgThing, value, () => cfgThing); }
		}

		public CfgThingLevel cfgNextLevel
		{
			get { return _cfgNextLevel; }
			set { SetProperty(ref _cfgNextLevel, value, () => cfgNextLevel); }
		}

		public PanelCreateBldgVM(VMBundle parameterBundle = null) : base(null)
		{
			if (parameterBundle != null)
			{
				UpdateContent(parameterBundle.Read<Parameters>());
			}

			// A new building has no usrThing, so status keeps the base class default.
			if (usrThing != null)
			{
				this.status = usrThing.status;
			}

			this.AssignAndBind();
			// This runs after AssignAndBind because it reads cfgNextLevel and cfgThing, which
			// AssignReqHelper sets.
			this.CreatePanelStoryIfResNotEnough();
		}

		private bool CreatePanelStoryIfResNotEnough()
		{
			// Don't show pop up if it's upgrading to max level
			if (this.cfgNextLevel == null)
				return false;

			UsrGameAccount account = Service.GameAccountService.GetUsrGameAccount();
			// The story is skipped only when all four costs fit the balance; one short resource is
			// enough to go on.
			if (this.cfgNextLevel.money <= account.money && this.cfgNextLevel.resource1 <= account.resource1
				&& this.cfgNextLevel.resource2 <= account.resource2 && this.cfgNextLevel.resource3 <= account.resource3)
					// Player has enough resorucs to build
					return false;

			// nextLevel is 1-based, so nextLevel - 1 is the index of the level being built, e.g. 0
			// for a new building.
			CfgStoryTrigger storyTrigger = Service.QuestService.GetStoryTriggerWhenBuilding(this.cfgThing.repoId, this.nextLevel - 1);
			if (storyTrigger != null)
			{
				PanelStoryVM.Create(null, storyTrigger);
				return true;
			}

			return false;
		}

        /// <summary>
        /// Skips while a build is in progress. Otherwise unlocked becomes the AND of every
        /// requirement of cfgNextLevel and the loop stops at the first one that fails. cfgNextLevel
        /// must already be set.
        /// </summary>
        protected override void UpdateUnlock()
        {
            if (this.inProgress) return;
            this.unlocked = true;
            UsrGameAccount usrAccount = Service.GameAccountService.GetUsrGameAccount();
            foreach (KeyValuePair<string, int> pair in this.cfgNextLevel.reqDict)
            {
                bool requirementFullfilled = CfgThingLevel.IsRequirementFullfilled(pair.Key, pair.Value, usrAccount);
                this.unlocked &= requirementFullfilled;
                if (!this.unlocked) break;
			}
        }

        protected override void AssignReqHelper()
        {
            // Picks the first config whose thingType matches, so if several match, GetAll's order
            // decides.
            this.cfgThing = RepositoryDao<CfgThing>.GetAll().FirstOrDefault(e => e.Value.thingType == this.buildingType).Value;
            if (this.usrThing == null)
            {
                this.nextLevel = 1;
                // For a new building with levelMax[0] = 10 this shows "0/10", and the icon comes
                // from the first level.
                this.level = string.Format("0/{0}", this.cfgThing.levelMax[0]);
                this.icon = this.cfgThing.Level(0).icon;
            }
            else
            {
                this.level = string.Format("{0}/{1}", this.usrThing.level, this.cfgThing.levelMax[0]);
                // Level 3 of 10 shows "3/10" and gives nextLevel 4; at level 10 the clamp keeps
                // nextLevel at 10.
                this.nextLevel = UnityEngine.Mathf.Clamp(this.usrThing.level + 1, 0, this.cfgThing.levelMax[0]);
                // Uses the current level's config (index level - 1). Max guards level 0 against a
                // negative index.
                CfgThingLevel cfgLevel = this.cfgThing.Level(UnityEngine.Mathf.Max(0, this.usrThing.level - 1));
                this.icon = cfgLevel.icon;
                this.BindValue(this.usrThing, c => c.progress, () => this.progress);
                this.BindValue(this.usrThing, c => c.timeToFinishProgress, () => this.progressTime);
            }
            this.title = this.cfgThing.name;
            // With nextLevel 4 this reads Level(3), the zero-based config for level 4.
            this.cfgNextLevel = this.cfgThing.Level(this.nextLevel - 1);
            // The rows are appended to reqRowVms, so this guard keeps a second call from adding
            // them again.
            if (!this.requirementAssigned)
            {
                this.requirementAssigned = true;
                VMBundle bundle = new VMBundle();
                this.unlocked = true;
                UsrGameAccount usrAccount = Service.GameAccountService.GetUsrGameAccount();
                foreach (KeyValuePair<string, int> pair in this.cfgNextLevel.reqDict)
                {
                    bool requirementFullfilled = CfgThingLevel.IsRequirementFullfilled(pair.Key, pair.Value, usrAccount);
                    this.unlocked &= requirementFullfilled;
                    // These are hex colour tags put in front of the title: green when the
                    // requirement is met, red when it is not.
                    string color = requirementFullfilled ? "00ff00" : "ff0000";
                    bundle = new VMBundle();
                    CfgThing cfg = Service.FarmService.GetCfgThing(pair.Key);
					RequirementRowVM.Parameters param = new RequirementRowVM.Parameters
                    {
                        thingType = cfg.thingType,
                        requiredValue = pair.Value,
                        icon = string.Empty,
                        title = string.Format("[{0}]{1}", color, Language.Get(cfg.name)),
                        content = string.Format("{0} {1}", Language.Get("lv"), pair.Value),
                        tick = requirementFullfilled
                    };
                    param.command = null;
					bundle.Write(param);
					this.reqRowVms.Add(CreateViewModel<RequirementRowVM>(bundle));
                }
                // Each currency row pairs the next level's cost with the account balance and the
                // handler used to get more of it.
                this.AddReqHelper(ThingType.Money, "Money", "v7_icon_res1", this.cfgNextLevel.money, usrAccount.money, AddMoney);
                this.AddReqHelper(ThingType.Resource1, "Energy", "v7_icon_res2", this.cfgNextLevel.resource1, usrAccount.resource1, AddRes1);
                this.AddReqHelper(ThingType.Resource2, "Metal", "v7_icon_res3", this.cfgNextLevel.resource2, usrAccount.resource2, AddRes2);
                this.AddReqHelper(ThingType.Resource3, "Dark Matter", "v7_icon_res4", this.cfgNextLevel.resource3, usrAccount.resource3, AddRes3);
                if (this.cfgNextLevel.consumeDict != null)
			    {
				    foreach (KeyValuePair<string, int> pair in this.cfgNextLevel.consumeDict)
				    {
				    	// Only positive amounts whose config exists get a row. The player's amount
				    	// is 0 when the item is missing from consumableDict.
				    	if (pair.Value > 0 )
						{
							CfgThing cfg = RepositoryDao<CfgThing>.Get(pair.Key);
							if (cfg != null)
							{
								int value = 0;
								if (usrAccount.consumableDict.ContainsKey(pair.Key)) value = usrAccount.consumableDict[pair.Key];
								// cfg is declared inside the loop, so each row's callback keeps
								// its own repoId.
								this.AddReqHelper(cfg.thingType, cfg.name, cfg.icon, pair.Value, value, () => AddResource(cfg.repoId));
							}
						}
				    }
			    }
            }
	
			if (this.usrThing == null)
			{
				this.build = Language.Get("Build");
				this.instantBuild = Language.Get("Instant Build");
			}
			else
			{
				this.build = Language.Get("Upgrade");
				this.instantBuild = Language.Get("Instant Upgrade");
			}

			// Both time and gems are divided by 1 + ConstructSpdMult; with time 600 and a
			// multiplier of 0.5 that gives 400, and FormatTime then gets 400 / 60 ≈ 6.67.
			double time = this.cfgNextLevel.time / (1 + Service.GameAccountService.GetAttribute(VarType.ConstructSpdMult));
			this.time = Helpers.FormatTime(time / 60);
			// For gemCount 90 and a multiplier of 0.5 the cost is 60. The int cast truncates, and
			// N0 adds group separators.
			this.gem = string.Format("{0:N0}", (int)(this.cfgNextLevel.gemCount / (1 + Service.GameAccountService.GetAttribute(VarType.ConstructSpdMult))));
        }

        protected override void AssignResultHelper()
        {
            CfgThing cfgThing = RepositoryDao<CfgThing>.GetAll().FirstOrDefault(e => e.Value.thingType == this.buildingType).Value;
            // For nextLevel 4, cfg is Level(3) and lastCfg is Level(2). For a new building lastCfg
            // is null.
            CfgThingLevel cfg = cfgThing.Level(this.nextLevel - 1);
            CfgThingLevel lastCfg = this.nextLevel <= 1 ? null : cfgThing.Level(this.nextLevel - 2);
			List<string> iconResult = new List<string>();
			List<string> titleResult = new List<string>();
			List<string> result = new List<string>();
			// When upgrading, the listed attribute keys come from the current level; for a new
			// building they come from the first level.
			Dictionary<VarType, double> vals = (this.nextLevel > 1)? lastCfg.vals : cfg.vals;
            foreach (KeyValuePair<VarType, double> pair in vals)
            {
                // This first pass skips the production caps, Might and ProductionCdr. The second
                // pass adds only ProductionCdr, so it always comes last. All three lists grow
                // together and stay index-aligned.
                switch (pair.Key)
                {
                    case VarType.MoneyProdCap:
                    case VarType.Res1ProdCap:
                    case VarType.Res2ProdCap:
                    case VarType.Res3ProdCap:
                    case VarType.Might:
                    case VarType.ProductionCdr:
                        continue;
                }
                iconResult.Add(Service.FarmService.GetAttributeIcon(pair.Key));
                titleResult.Add(Service.FarmService.GetAttributeName(pair.Key));
                result.Add(Service.FarmService.FormatAttributeUpgrade(pair.Key, lastCfg, cfg));
            }

			foreach (KeyValuePair<VarType, double> pair in vals)
			{
				switch (pair.Key)
				{
				case VarType.ProductionCdr:
					break;
				default:
					continue;
				}
				iconResult.Add(Service.FarmService.GetAttributeIcon(pair.Key));
				titleResult.Add(Service.FarmService.GetAttributeName(pair.Key));
				result.Add(Service.FarmService.FormatAttributeUpgrade(pair.Key, lastCfg, cfg));
			}

            this.iconResult = iconResult.ToArray();
            this.titleResult = titleResult.ToArray();
            this.result = result.ToArray();
        }

		public override void BuildInstant()
		{
			UsrGameAccount account = Service.GameAccountService.GetUsrGameAccount();
			// Any building already in progress blocks a new build, with a cancel sound and a
			// notice.
			if (account.buildingInProgress.Count > 0)
			{
				AppVM.PlaySfx("sfx generic cancel");
				MessageVM.CreateMessage("Notice", "You have a building constructing/upgrading in progress", "OK",null,false,string.Empty, null, false);
				return;
			}

			AppVM.PlaySfx("sfx generic confirm");
			// A saved 1 under this key, written by the confirmation popup's checkbox, skips the
			// dialog.
			if ((UnityEngine.PlayerPrefs.GetInt("Auto Gem Confirm", 0) == 1))
			{
				BuildInstantConfirmed();
			}
			else
			{
				VMBundle bundle = new VMBundle();
				// In both cases the dialog shows the gem string from AssignReqHelper and uses the
				// same key read above.
				if (usrThing == null)
				{
					PanelConfirmGemBldgVM.Parameters p = new PanelConfirmGemBldgVM.Parameters
					{
						message = string.Format(Language.Get("Do you want to use {0} Gems to buy this?"), gem),
						playerPrefKey = "Auto Gem Confirm",
						kAction = BuildInstantConfirmed
					};
					bundle.Write(p);
				}
				else
				{
					PanelConfirmGemBldgVM.Parameters p = new PanelConfirmGemBldgVM.Parameters
					{
						message = string.Format(Language.Get("Do you want to use {0} Gems to buy this?"), gem),
						playerPrefKey = "Auto Gem Confirm",
						kAction = BuildInstantConfirmed
					};
					bundle.Write(p);
				}
				confirmGemVm = PanelConfirmGemBldgVM.CreateViewModel<PanelConfirmGemBldgVM>(bundle);
			}
		}
	
		private void BuildInstantConfirmed()
		{
			// The true flag marks the instant build; Build passes false.
			Service.FarmService.Build(this.positionId, this.buildingType, this.cfgThing.dataId, true, this.BuildCallback);
		}

		public override void Build()
		{
			UsrGameAccount account = Service.GameAccountService.GetUsrGameAccount();
			if (account.buildingInProgress.Count > 0)
			{
				AppVM.PlaySfx("sfx generic cancel");
				MessageVM.CreateMessage("Notice", "You have a building constructing/upgrading in progress", "OK",null,false,string.Empty, null, false);
				return;
			}
			AppVM.PlaySfx("sfx generic confirm");
			Service.FarmService.Build(this.positionId, this.buildingType, this.cfgThing.dataId, false, this.BuildCallback);
		}
	
		private void BuildCallback(bool status)
		{
			// On failure FarmService's status text is shown. On success the popup container and
			// this panel close.
			if (!status)
			{
				MessageVM.CreateMessage("Error", Service.FarmService.status, "OK",null,false,string.Empty, null, false);
			}
			else
			{
				PopupContainerVM.ClosePopup();
				this.Close();
			}

			// AutoPlayVM gets the result in both cases.
			AutoPlayVM autoPlayVm = Instance<AutoPlayVM>(true);
			autoPlayVm.CreateBuildingCallback(status);
		}
	
		public override void SpeedUp()
		{
			this.popupVm = PanelBuildProgressVM.CreateAccelerate(this.positionId);
		}
	
		public override void Cancel()
		{
			// Only the Upgrading and Demolishing statuses ask for confirmation; any other status
			// does nothing.
			switch (this.usrThing.status)
			{
			case BuildingStatus.Upgrading:
				MessageVM.CreateMessage("Warning!", "Are you sure to cancel", "Yes", CancelConfirmed, true,"No", null,false);
				break;

			case BuildingStatus.Demolishing:
				MessageVM.CreateMessage("Confirmation", "Are you sure to cancel demolishing this?", "Yes", CancelConfirmed, true,"No", null,false);
				break;
			}
		}

		public void CancelConfirmed()
		{
			UsrBuilding usrBldg = this.usrThing as UsrBuilding;
			if (usrBldg == null)
			{  // If this is NOT building and it's upgrading/demolishing, it must be sheep (mixed plant & sheep)
				Service.FarmService.CancelProgress(string.Empty, this.usrThing.thingType, this.usrThing.cfgThingId, this.BuildCallback, true);
			}
			else
			{ // If this is building and it's upgarding/demolishing, positionId matters
				Service.FarmService.CancelProgress(usrBldg.positionId, this.usrThing.thingType, this.usrThing.cfgThingId, this.BuildCallback, true);
			}
		}

		public void UpdateContent(Parameters parameters)
		{
			this.buildingType = parameters.thingType;
			this.usrThing = parameters.usrThing;
			this.positionId = parameters.positionId;
			this.highlight = parameters.highlight;
		}

		private ThingType _buildingType;
		private string _positionId;
		private UsrThing _usrThing;
		private CfgThing _cfgThing;
		private CfgThingLevel _cfgNextLevel;
	}
}
