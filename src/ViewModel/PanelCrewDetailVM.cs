/*
 * Drives the crew detail popup: it shows one crew's level, star, shard progress, stats, skills and
 * level-up materials, and offers level-up, star-up, shard and material sources, and paging through
 * the crew list. Input arrives as Parameters via Create and the constructor into UpdateContent,
 * which sets cfgCrew and usrCrew and calls Rebind. Rebind caches the account, binds to the crew's
 * level and star and the account's consumables and quests, then recomputes everything through
 * UpdateQuest and Update. Star-up results call Rebind directly, while level-up results rely on the
 * level binding. At most one secondary popup is kept in popupVm.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Model;
using Model.Battle;
using Model.Character;
using Model.Game;
using Model.Item;
using Service;
using UnityEngine;
using View;

namespace ViewModel
{
	[ViewModel(typeof(PanelCrewDetailView))]
	public class PanelCrewDetailVM : MainTopPopupVM
	{
		public string name { get { return _name; } set { SetProperty(ref _name, value, () => name); } }
		string _name = "name";

		public string level { get { return _level; } set { SetProperty(ref _level, value, () => level); } }
		string _level = "level";

		public string shardCount { get { return _shardCount; } set { SetProperty(ref _shardCount, value, () => shardCount); } }
		string _shardCount = "shardCount";

		public string statNames { get { return _statNames; } set { SetProperty(ref _statNames, value, () => statNames); } }
		string _statNames = "statNames";

		public string statValues { get { return _statValues; } set { SetProperty(ref _statValues, value, () => statValues); } }
		string _statValues = "statValues";

		public string crewDesc { get { return _crewDesc; } set { SetProperty(ref _crewDesc, value, () => crewDesc); } }
		string _crewDesc = "crewDesc";

		public string icon { get { return _icon; } set { SetProperty(ref _icon, value, () => icon); } }
		string _icon = "icon";

		public string star { get { return _star; } set { SetProperty(ref _star, value, () => star); } }
		string _star = "star";

		public string ap { get { return _ap; } set { SetProperty(ref _ap, value, () => ap); } }
		string _ap = "s";

		public string skillCost { get { return _skillCost; } set { SetProperty(ref _skillCost, value, () => skillCost); } }
		string _skillCost = "s";

		public float evolveProgress { get { return _evolveProgress; } set { SetProperty(ref _evolveProgress, value, () => evolveProgress); } }
		float _evolveProgress;

		public string shardIcon { get { return _shardIcon; } set { SetProperty(ref _shardIcon, value, () => shardIcon); } }
		string _shardIcon = "shardIcon";

		public CfgEquipment cfgCrew { get { return _cfgCrew; } set { SetProperty(ref _cfgCrew, value, () => cfgCrew); } }
		CfgEquipment _cfgCrew;

		public UsrEquipment usrCrew { get { return _usrCrew; } set { SetProperty(ref _usrCrew, value, () => usrCrew); } }
		UsrEquipment _usrCrew;

		public bool canLevelUp { get { return _canLevelUp; } set { SetProperty(ref _canLevelUp, value, () => canLevelUp); } }
		bool _canLevelUp;

		public bool canEolve { get { return _canEolve; } set { SetProperty(ref _canEolve, value, () => canEolve); } }
		bool _canEolve;

		public ThingIconVM.Parameters[] reqVms { get { return _reqVms; } set { SetProperty(ref _reqVms, value, () => reqVms); } }
		ThingIconVM.Parameters[] _reqVms;

		public int currentLevel { get { return _currentLevel; } set { SetProperty(ref _currentLevel, value, () => currentLevel); } }
		/// <summary>
		/// Starts at -1 so it differs from any real level; the first pass runs with justRebinded
		/// set, so that difference raises no levelUp event.
		/// </summary>
		int _currentLevel = -1;

		public int currentStar { get { return _currentStar; } set { SetProperty(ref _currentStar, value, () => currentStar); } }
		int _currentStar = -1;

		public int nextStar { get { return _nextStar; } set { SetProperty(ref _nextStar, value, () => nextStar); } }
		int _nextStar;

		public bool highlightUpgrade { get { return _highlightUpgrade; } set { SetProperty(ref _highlightUpgrade, value, () => highlightUpgrade); } }
		bool _highlightUpgrade;

		public bool levelUp { get { return _levelUp; } set { SetProperty(ref _levelUp, value, () => levelUp); } }
		bool _levelUp;

		public bool starUp { get { return _starUp; } set { SetProperty(ref _starUp, value, () => starUp); } }
		bool _starUp;

		public bool crewChanged { get { return _crewChanged; } set { SetProperty(ref _crewChanged, value, () => crewChanged); } }
		bool _crewChanged;

		public bool isStarMax { get { return _isStarMax; } set { SetProperty(ref _isStarMax, value, () => isStarMax); } }
		bool _isStarMax;

		public bool help { get { return _help; } set { SetProperty(ref _help, value, () => help); } }
		bool _help;

		public bool resetDetailPanel { get { return _resetDetailPanel; } set { SetProperty(ref _resetDetailPanel, value, () => resetDetailPanel); } }
		bool _resetDetailPanel;

		public CrewSkillEntryVM.Parameters[] crewSkillEntries { get { return _crewSkillEntries; } set { SetProperty(ref _crewSkillEntries, value, () => crewSkillEntries); } }
		CrewSkillEntryVM.Parameters[] _crewSkillEntries;

		/// <summary>
		/// The one secondary popup (shard locations or forge) opened from this panel; it is closed
		/// before a new one opens and when this panel closes.
		/// </summary>
		BaseVM popupVm;
		/// <summary>
		/// Set by Rebind and read by the update methods, which therefore need at least one Rebind
		/// before they run.
		/// </summary>
		UsrGameAccount acc;

		/// <summary>
		/// Position of cfgCrew in CrewService.GetCfgEquipmentList(); Left and Right step it, Rebind
		/// re-derives it from repoId.
		/// </summary>
		int currentCrewIndex;

		public PanelCrewDetailVM(VMBundle parameterBundle = null)
		{
			// Without a bundle nothing is bound and cfgCrew stays null until UpdateContent is
			// called.
			if(parameterBundle != null)
			{
				var parameters = parameterBundle.Read<Parameters>();
				UpdateContent(parameters);
			}
		}

		public void Evolve()
		{
			// Sends the current star, or 0 when the player does not own this crew.
			CrewService.StarUp(cfgCrew.repoId, usrCrew != null ? usrCrew.star : 0, EvolveCallback);
		}

		private void EvolveCallback(bool ok)
		{
			if(!ok)
			{
				MessageVM.CreateMessage("Error", CrewService.status);
				return;
			}

			AppVM.PlaySfx("sfx evolve");

			// An unowned crew is looked up again by dataId after a successful star-up; if the
			// account now holds it, Rebind binds to it, otherwise usrCrew stays null.
			if(usrCrew == null)
			{
				var acc = GameAccountService.GetUsrGameAccount();
				usrCrew = acc.equipmentDict.ContainsKey(cfgCrew.dataId) ? acc.equipmentDict[cfgCrew.dataId] : null;
			}

			Rebind();
		}

		public void AddShard()
		{
			if (popupVm != null)
				popupVm.Close();
			popupVm = PanelEvolveLocationsVM.Create(cfgCrew.repoId, Model.ThingType.Crew);
		}

		public void Upgrade()
		{
			CrewService.LevelUp(cfgCrew.repoId, usrCrew != null ? usrCrew.level : 0, UpgradeCallback);
		}

		private void UpgradeCallback(bool ok)
		{
			if(!ok)
			{
				MessageVM.CreateMessage("Error", CrewService.status);
			}
			else
			{
				AppVM.PlaySfx("sfx level up");
			}

			// AutoPlayVM is told the outcome on both success and failure.
			Instance<AutoPlayVM>(true).CrewLevelUpCallback(ok);
		}

		public void Right()
		{
			var crews = CrewService.GetCfgEquipmentList();

			currentCrewIndex++;

			// Wraps forward: with 5 crews, index 4 becomes 5 and then 0.
			if (currentCrewIndex >= crews.Count)
				currentCrewIndex = 0;

			var crew = crews[currentCrewIndex];
			if (crew != null)
			{
				cfgCrew = crew;
				var acc = GameAccountService.GetUsrGameAccount();
				usrCrew = acc.equipmentDict.ContainsKey(cfgCrew.dataId) ? acc.equipmentDict[cfgCrew.dataId] : null;
				Rebind();
			}
			// Raised even when the entry is null and nothing was rebound.
			OnPropertyChanged(() => resetDetailPanel);
		}

		public void Left()
		{
			var crews = CrewService.GetCfgEquipmentList();

			currentCrewIndex--;

			// Wraps backward: index 0 becomes -1 and then Count - 1.
			if (currentCrewIndex < 0)
				currentCrewIndex = crews.Count - 1;

			var crew = crews[currentCrewIndex];
			if (crew != null)
			{
				cfgCrew = crew;
				var acc = GameAccountService.GetUsrGameAccount();
				usrCrew = acc.equipmentDict.ContainsKey(cfgCrew.dataId) ? acc.equipmentDict[cfgCrew.dataId] : null;
				Rebind();
			}
			OnPropertyChanged(() => resetDetailPanel);
		}

		/// <summary>
		/// Packs both crew objects into a VMBundle, the form the constructor reads back.
		/// </summary>
		public static PanelCrewDetailVM Create(CfgEquipment kCfgCrew, UsrEquipment kUsrCrew)
		{
			var paramBundle = new VMBundle();
			var parameters = new Parameters()
			{
				cfgCrew = kCfgCrew,
				usrCrew = kUsrCrew
			};
			paramBundle.Write(parameters);
			return CreateViewModel<PanelCrewDetailVM>(paramBundle);
		}

		public void UpdateContent(Parameters parameters)
		{
			cfgCrew = parameters.cfgCrew;
			usrCrew = parameters.usrCrew;
			Rebind();
		}

		/// <summary>
		/// True from Rebind until the end of the next Update, so values just loaded raise no starUp
		/// or levelUp and open no star-up popup; only later binding-driven changes do.
		/// </summary>
		bool justRebinded;

		void Rebind()
		{
			// Drops subscriptions to the previous crew so a crew paged away from no longer
			// triggers Update.
			ClearBindings();
			justRebinded = true;
			acc = GameAccountService.GetUsrGameAccount();
			if (usrCrew != null)
			{
				currentStar = usrCrew.star;
				currentLevel = usrCrew.level;

				// Level or star changes rerun the whole Update; an unowned crew gets no such
				// bindings.
				this.Bind(usrCrew, u => u.level, Update);
				this.Bind(usrCrew, u => u.star, Update);
			}
			// Consumable changes refresh only the shard display, quest changes only the upgrade
			// highlight.
			this.Bind(acc, g => g.consumableDict, UpdateShard);
			this.Bind(acc, g => g.adventureQuests, UpdateQuest);

			UpdateQuest();
			Update();

			var crews = CrewService.GetCfgEquipmentList();
			var ind = 0;
			// If no entry matches repoId, currentCrewIndex keeps its previous value.
			foreach (var crew in crews)
			{
				if(crew.repoId == cfgCrew.repoId)
				{
					currentCrewIndex = ind;
					break;
				}
				ind++;
			}
			OnPropertyChanged(() => crewChanged);
		}

		void UpdateQuest()
		{
			// Highlights upgrade when the selected quest is a crew-level quest above this crew's
			// level, e.g. quest level 10 and crew level 7 gives true; an unowned crew is never
			// highlighted.
			if (acc.selectedAdvQuest != null && acc.selectedAdvQuest.questType == Model.QuestType.CrewLevel
				&& usrCrew != null && acc.selectedAdvQuest.level > usrCrew.level)
			{
				highlightUpgrade = true;
			}
			else
			{
				highlightUpgrade = false;
			}
		}

		void UpdateShard()
		{
			// Needed shards come from nextStar, so this reads whatever the latest UpdateStar set.
			// Example: have 30, need 50 gives "30/50" and progress 0.6; have 70 gives progress
			// clamped to 1.
			var have = acc.consumableDict.GetValueOrDefault(cfgCrew.shardId, 0);
			var need = cfgCrew.UnlockShardCount(nextStar);

			if (usrCrew != null && usrCrew.starMaxed)
			{
				shardCount = Language.Get("[00ff00]Max[-]");
			}
			else
			{
				shardCount = string.Format("{0}/{1}", have, need);
			}

			evolveProgress = Mathf.Clamp((float)have / (float)need, 0f, 1f);

			var thingCfg = ItemService.GetCfgThingByCfgId(cfgCrew.shardId);
			shardIcon = thingCfg.icon;
		}

		private void UpdateCanLevelUp()
		{
			// Needs an owned crew with a nonzero star and usrCrew.canLevelUp true.
			if (usrCrew == null || usrCrew.star == 0 || !usrCrew.canLevelUp)
			{
				canLevelUp = false;
			}
			else
			{
				canLevelUp = true;
			}
		}

		private void UpdateCanEvolve()
		{
			// An unowned crew is never reported as able to evolve here.
			if (usrCrew != null && usrCrew.CanStartUp(acc))
			{
				canEolve = true;
			}
			else
			{
				canEolve = false;
			}
		}

		private void UpdateStar()
		{
			// An unowned crew is shown as star 1 and level 1.
			var tempStar = currentStar;
			currentStar = usrCrew != null ? usrCrew.star : 1;
			// The star-up popup opens only for a star change on an owned crew after the first
			// pass.
			if (!justRebinded && tempStar != currentStar && usrCrew != null)
			{
				OnPropertyChanged(() => starUp);
				PanelStarUpVM.CreateCrew(cfgCrew.repoId);
			}
			// Kept within 2..5: star 0 or unowned gives 2, star 3 gives 4, star 5 gives 5.
			nextStar = Mathf.Clamp(usrCrew != null ? usrCrew.star + 1 : 1, 2, 5);
			var tempLevel = currentLevel;
			currentLevel = usrCrew != null ? usrCrew.level : 1;
			if (!justRebinded && tempLevel != currentLevel)
			{
				OnPropertyChanged(() => levelUp);
			}
			star = ItemService.GetStarSprite(currentStar);
			// Shows the level over the last entry of levelMax, e.g. levelMax {20, 30, 40} and
			// level 12 give "Lv 12/40" inside the color tags.
			level = "[ffc864]" + string.Format(Language.Get("Lv {0}/{1}"),
				  usrCrew != null ? usrCrew.level :1, cfgCrew.levelMax[cfgCrew.levelMax.Length - 1]) + "[-]";
			isStarMax = usrCrew != null ? usrCrew.starMaxed : false;
		}

		void UpdateReqVm()
		{
			if(usrCrew == null)
			{
				reqVms = new ThingIconVM.Parameters[0];
			}
			else
			{
				// The array stays empty for an unowned crew or when no next level exists.
				var cfgThingLevel = usrCrew.nextLevel;

				if(cfgThingLevel == null)
				{
					reqVms = new ThingIconVM.Parameters[0];
				}
				else
				{
					reqVms = new ThingIconVM.Parameters[cfgThingLevel.consumeDict.Count];
					var count = 0;
					// Each required count is extraMod times the base amount, rounded: 1.2 × 4 =
					// 4.8 gives 5.
					var extraMod = Model.Item.CfgThing.ReqForUpgradeCrew(currentLevel);
					foreach (var item in cfgThingLevel.consumeDict)
					{
						var thing = CrewService.GetCfgThing(item.Key);
						reqVms[count] = new ThingIconVM.Parameters()
						{
							cfgThing = thing,
							usrThing = null,
							stackOverride = acc.consumableDict.GetValueOrDefault(thing.repoId, 0).ToString(),
							command = ()=>{
								if(popupVm != null)
									popupVm.Close();
								popupVm = PanelForgeVM.Create(thing.repoId);
							},
							reqCount = Mathf.RoundToInt(extraMod * item.Value)
						};
						count++;
					}
				}
			}
			OnPropertyChanged(() => reqVms);
		}

		private void Update()
		{
			// UpdateStar runs first because it sets nextStar, currentLevel and isStarMax, which
			// UpdateShard, UpdateReqVm and the skill entries below read.
			UpdateStar();
			UpdateCanLevelUp();
			UpdateShard();
			UpdateCanEvolve();
			UpdateReqVm();

			name = Language.Get(cfgCrew.name);
			icon = cfgCrew.icon;

			// Descriptions containing {0} get the account name filled in.
			if (Language.Get(cfgCrew.desc).Contains("{0}"))
			{
				crewDesc = string.Format(Language.Get(cfgCrew.desc), acc.name);
			}
			else
			{
				crewDesc = Language.Get(cfgCrew.desc);
			}

			// An owned crew's stats come from Calculate with the account values; otherwise the
			// config values are shown. Speed always comes from the config.
			var calchar = usrCrew != null ? usrCrew.Calculate(acc.vals, true) : null;

			// Seven names whose rows line up with the seven value lines built below.
			statNames = string.Format("{0}\n{1}\n{2}\n{3}\n{4}\n{5}\n{6}\n", Language.Get("Attack"), Language.Get("Defense"), Language.Get("Structure Point")
				, Language.Get("Speed"), Language.Get("Critical Hit Chance"), Language.Get("Critical Hit"), Language.Get("Randomess"));
			statValues = string.Empty;
			statValues += string.Format("{0}\n", calchar != null ? calchar.AtkForDisplay() : cfgCrew.Atk(acc));
			statValues += string.Format("{0}\n", calchar != null ? calchar.DefForDisplay() : cfgCrew.Def(acc));
			statValues += string.Format("{0}\n", calchar != null ? calchar.Hp() : cfgCrew.Hp(acc));
			statValues += string.Format("{0}\n", cfgCrew.Spd());
			statValues += string.Format("{0:P1}\n", calchar != null ? calchar.CriticHitChance() : cfgCrew.CriticHitChance());
			statValues += string.Format("{0}\n", calchar != null ? calchar.CriticHitDamageC() : cfgCrew.CriticHitDamageC(acc));
			statValues += string.Format("{0:P1}\n", calchar != null ? calchar.RandomC() : cfgCrew.RandomC());

            // Fills the backing array directly and notifies once after both entries are set; the
            // second entry previews the next star and is null at max star.
            _crewSkillEntries = new CrewSkillEntryVM.Parameters[2];
			crewSkillEntries[0] = new CrewSkillEntryVM.Parameters()
			{
				cfgEquipment = cfgCrew,
				usrEquipment = usrCrew,
				currentStar = usrCrew != null ? usrCrew.star : 1
			};
			if (isStarMax)
			{
				crewSkillEntries[1] = null;
			}
			else
			{
				crewSkillEntries[1] = new CrewSkillEntryVM.Parameters()
				{
					cfgEquipment = cfgCrew,
					usrEquipment = usrCrew,
					currentStar = usrCrew != null ? usrCrew.star + 1 : 2
				};
			}
			OnPropertyChanged(() => crewSkillEntries);

			// Only the first skill in gameSkillList sets the ap and skill cost text.
			var skillId = cfgCrew.character.gameSkillList[0];
			var skill = BattleService.GetSkillFromId(skillId);
			ap = string.Format("{0}", skill.ap);
			skillCost = string.Format("{0}: {1}", Language.Get("Skill Cost"), skill.ap);

			// From here on, binding-driven Updates may raise starUp and levelUp.
			justRebinded = false;
		}

		public override void Close()
		{
			// Closes the child popup too so it does not outlive this panel.
			if (popupVm != null)
				popupVm.Close();
			base.Close();
		}

		public void Help()
		{
			help = true;
		}

		public void HelpClose()
		{
			help = false;
		}

		/// <summary>
		/// usrCrew may be null for a crew the player does not own; every update path handles that
		/// case.
		/// </summary>
		public class Parameters
		{
			public CfgEquipment cfgCrew;
            public UsrEquipment usrCrew;
		}
	}
}
