/*
 * Drives the stage-selection panel for a planet, starting with the account's current planet. The
 * constructor reads the explore cost, looks for an active or waiting event schedule covering the
 * planet, fills the header through PlanetUpdated, binds to the schedule and then lists the
 * planet's quest stages. Quests and Event share one stageEntries list, rebuild it in place and
 * switch on eventStage. Prev and Next move between won planets. Fight and PvpCallback search for a
 * PvP opponent, and the child popups they open are closed along with the panel.
 */
using System;
using View;
using ViewModel;
using UnityEngine;
using Model;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Model.Battle;
using Model.Atlas;
using Model.Game;

namespace ViewModel 
{
	[ViewModelAttribute(typeof(PanelStageView))]
	public class PanelStageVM : MainTopPopupVM 
	{
		/// <summary>
		/// The account is fetched once; energy and clear state are read from it live whenever they
		/// are needed.
		/// </summary>
		private UsrGameAccount acc;
		private UsrSchedule usrSchedule;
		/// <summary>
		/// Child popups that Close shuts before closing this panel. AssignPopup can also set popup.
		/// </summary>
		private BaseVM popup;
		private BaseVM popupPvp;

		private bool _prevEnabled;
		
		private bool _nextEnabled;

		private string _title = "title";
		private string _win = "win";
		private string _cost = "cost";

		/// <summary>
		/// Quests and Event clear and refill this same list instance, then raise an explicit
		/// OnPropertyChanged for stageEntries.
		/// </summary>
		private List<StageEntryVM.Parameters> _stageEntries = new List<StageEntryVM.Parameters>();
		private bool _pvpUnlocked;
		private string _pvpLevel;

		private string _planetId;
		private string _planetName;
		private bool _questInOtherPlanetsLocked;
		private bool _clickQuest;
		private int _scrollToRow;
		/// <summary>
		/// Rows visible at once. The scroll target is capped at stages.Length - pveRowOnScreen + 1
		/// so the list does not scroll past its end.
		/// </summary>
		private const int pveRowOnScreen = 4;

		private bool _eventAvailable;
		private string _eventTimeLeft;
		/// <summary>
		/// Quests rebuilds only while eventStage is true, so a true start value lets the first call
		/// build the quest list.
		/// </summary>
		private bool _eventStage = true;
		private int _exploreCost;

		public PanelStageVM(VMBundle parameterBundle = null)
		{
			if (parameterBundle != null) 
			{
				UpdateContent (parameterBundle.Read<Parameters> ());
			}

			acc = Service.GameAccountService.GetUsrGameAccount ();

			eventStage = true;

			planetId = acc.currentPlanetId;
			var cfgPlanet = Service.MapService.GetCfgPlanet (planetId);
			// Example: an explore cost of 1500 gives "[ffff00]1,500[-] " followed by the
			// translated "AP", with the number wrapped in a colour tag.
			cost = string.Format ("[ffff00]{0:N0}[-]", cfgPlanet.exploreCost) + " " + Language.Get ("AP");
			exploreCost = cfgPlanet.exploreCost;

			var schedules = Service.EventService.GetActiveOrWaitingSchedules ();
			// The break leaves only the inner loop, so if several schedules cover this planet, the
			// last one in the sequence is kept.
			foreach (var schedule in schedules) 
			{
				foreach (var id in schedule.planetIds) {
					if (id == acc.currentPlanetId) {
						usrSchedule = schedule;
						break;
					}
				}
			}

			// PlanetUpdated calls ClearBindings, so it must run before the Bind calls below, or it
			// would drop them.
			PlanetUpdated ();

			if (usrSchedule != null) 
			{
				Bind (usrSchedule, u => u.rankStatus, UpdateUsrSchedule);
				// Ties the schedule's timeLeft to eventTimeLeft through an expression tree over
				// the getter "get_eventTimeLeft". The string must match the property's name.
				BindValue (usrSchedule, u => u.timeLeft, 
					Expression.Lambda<Func<string>>( 
						Expression.Property (Expression.Constant (this), typeof(PanelStageVM)
							.GetMethod ("get_eventTimeLeft"))
					));
				// Applies the current rank status once. If the event has not started, this already
				// calls Quests.
				UpdateUsrSchedule ();
			}

			// If UpdateUsrSchedule already built the quest list, eventStage is now false and this
			// call does nothing.
			Quests ();

			pvpUnlocked = Service.GameAccountService.IsPvpUnlocked;
			// The translated template takes the level as {0}; level 10 gives "Unlock at Lvl 10" in
			// English.
			pvpLevel = string.Format(Language.Get("Unlock at Lvl {0}"), 
				Service.GameAccountService.PvpLevelLock); 

		}
			
		public string title
		{
			set { this.SetProperty(ref _title, value, () => title); }
			get { return _title; }
		}

		public string win
		{
			set { this.SetProperty(ref _win, value, () => win); }
			get { return _win; }
		}

		public string cost
		{
			set { this.SetProperty(ref _cost, value, () => cost); }
			get { return _cost; }
		}

		public List<StageEntryVM.Parameters> stageEntries
		{
			set { this.SetProperty(ref _stageEntries, value, () => stageEntries); }
			get { return _stageEntries; }
		}

		public bool pvpUnlocked
		{
			set { this.SetProperty(ref _pvpUnlocked, value, () => pvpUnlocked); }
			get { return _pvpUnlocked; }
		}

		public string pvpLevel
		{
			set { this.SetProperty(ref _pvpLevel, value, () => pvpLevel); }
			get { return _pvpLevel; }
		}

		public string planetId
		{
			set { this.SetProperty(ref _planetId, value, () => planetId); }
			get { return _planetId; }
		}

		public string planetName
		{
			set { this.SetProperty(ref _planetName, value, () => planetName); }
			get { return _planetName; }
		}

		public bool questInOtherPlanetsLocked
		{
			set { this.SetProperty(ref _questInOtherPlanetsLocked, value, () => questInOtherPlanetsLocked); }
			get { return _questInOtherPlanetsLocked; }
		}

		public int scrollToRow
		{
			set { this.SetProperty(ref _scrollToRow, value, () => scrollToRow); }
			get { return _scrollToRow; }
		}

		public bool eventAvailable
		{
			set { this.SetProperty(ref _eventAvailable, value, () => eventAvailable); }
			get { return _eventAvailable; }
		}
			
		public string eventTimeLeft
		{
			set { this.SetProperty(ref _eventTimeLeft, value, () => eventTimeLeft); }
			get { return _eventTimeLeft; }
		}
			
		public bool eventStage
		{
			set { this.SetProperty(ref _eventStage, value, () => eventStage); }
			get { return _eventStage; }
		}
			
		public int exploreCost
		{
			set { this.SetProperty(ref _exploreCost, value, () => exploreCost); }
			get { return _exploreCost; }
		}

		public bool prevEnabled
		{
			set { this.SetProperty(ref _prevEnabled, value, () => prevEnabled); }
			get { return _prevEnabled; }
		}

		public bool nextEnabled
		{
			set { this.SetProperty(ref _nextEnabled, value, () => nextEnabled); }
			get { return _nextEnabled; }
		}

		public bool clickQuest
		{
			set { this.SetProperty(ref _clickQuest, value, () => clickQuest); }
			get { return _clickQuest; }
		}

		/// <summary>
		/// Clears all bindings, then refreshes the header: translated planet name, attack win count
		/// (0 when absent) and the untranslated config name as title.
		/// </summary>
		private void PlanetUpdated()
		{
			ClearBindings ();

			var cfgPlanet = Service.MapService.GetCfgPlanet (planetId);
			planetName = Language.Get (cfgPlanet.name);
		
			win = string.Format ("{0:N0}", acc.vals.GetValueOrDefault (VarType.AtkWin, 0));
			title = cfgPlanet.name;

			// Each arrow is enabled only when the map service returns a won planet in that
			// direction.
			prevEnabled = Service.MapService.PrevPlanetWon (planetId) != null;
			nextEnabled = Service.MapService.NextPlanetWon (planetId) != null;
		}

		/// <summary>
		/// When the schedule's rank phase is not RankStarted, the time left is blanked. If the
		/// event list is showing, the panel falls back to the quest list.
		/// </summary>
		private void UpdateUsrSchedule()
		{
			if (usrSchedule != null) 
			{
				eventAvailable = (usrSchedule.rankStatus == EventStatus.RankStarted);
				if (!eventAvailable) 
				{
					eventTimeLeft = string.Empty;
					if (eventStage) 
					{
						Quests ();
					}
				}
			}
		}

		/// <summary>
		/// OK action of the low-energy warning in Fight.
		/// </summary>
		private void ConfirmFindPvp()
		{
			Service.BattleService.FindPvp (PvpCallback);
		}

		/// <summary>
		/// Three tiers. Example: with an explore cost of 10 and 5 energy per battle, 15 or more
		/// searches at once, 10 to 14 asks for confirmation, and less than 10 opens the energy
		/// refill panel.
		/// </summary>
		public void Fight()
		{
			if (acc.energy >= exploreCost + Service.GameAccountService.EnergyPerBattle (string.Empty)) {
				Service.BattleService.FindPvp (PvpCallback);
			} else if (acc.energy >= exploreCost) {
				MessageVM.CreateMessage ("Warning", 
					"You don't have enough energy to fight. Are you sure to search for opponent?", 
					"OK", ConfirmFindPvp, true, "Cancel", null);
			} else {
				var bundle = new VMBundle ();
				var param = new PanelUseConsumableVM.Parameters{thingType = ThingType.RefillEnergy};
				bundle.Write (param);
				popup = CreateViewModel<PanelUseConsumableVM> (bundle);
			}
		}

		/// <summary>
		/// From the farm, sets the "Home Show Map" preference and, inside a fade, opens a galaxy
		/// map with recommendations, then closes the farm and this panel. Otherwise it recommends
		/// planets on an open galaxy map, if one exists, and closes.
		/// </summary>
		public void QuestInOtherPlanets()
		{
			var farm = VMManager.ResolveSingle<FarmVM> (e => !e.closed);

			if (farm != null) 
			{
				PlayerPrefs.SetInt ("Home Show Map", 1);

				CallWithFade (() => 
				{
					var galaxyMap = GalaxyMapVM.Create (string.Empty, 0, true);
					galaxyMap.RecommendPlanets ();

					farm.Close ();
					Close ();
				}, true, true, 0.15f, 0.4f);
			}
			else 
			{
				var galaxyMap = VMManager.ResolveSingle<GalaxyMapVM> (e => !e.closed);
				if (galaxyMap != null) 
				{
					galaxyMap.RecommendPlanets ();
				}

				Close ();
			}
		}

		public override void Close()
		{
			if (popup != null) 
			{
				popup.Close ();
			}

			if (popupPvp != null) 
			{
				popupPvp.Close ();
			}

			base.Close();
		}
			
		/// <summary>
		/// On success, replaces any open encounter panel with one for the pending reward bundle's
		/// stage. On failure, shows the battle service's status text.
		/// </summary>
		private void PvpCallback(bool status)
		{
			if (status) {
				// close the existing PanelEnemyEncountered view
				var panel = VMManager.ResolveSingle<PanelEnemyEncounteredVM> (e => !e.closed);

				if (panel != null) 
				{
					panel.Close ();
				}

				var bundle = Service.ItemService.GetFirstUsrRewardBundle ();

				if (bundle != null && bundle.usrStageId != string.Empty) 
				{
					popupPvp = PanelEnemyEncounteredVM.Create (string.Empty, bundle.usrStageId, null,
							   true, PanelEnemyEncounteredVM.Alignment.Left, string.Empty, true);
				}
			} else 
			{
				// error finding pvp
				MessageVM.CreateMessage ("Info", Service.BattleService.status,
                       "OK", null, false, string.Empty, null);
			}
		}

		public static PanelStageVM Create()
		{
			var bundle = new VMBundle ();
			var parameters = new Parameters ();
			bundle.Write (parameters);
			return BaseVM.CreateViewModel<PanelStageVM> (bundle);
		}
		public void UpdateContent(Parameters parameters)
		{
		}

		/// <summary>
		/// Runs only while quests are shown and the event's rank phase has started. It lists the
		/// schedule's stages at zero positions and keeps the quest-in-other-planets action locked.
		/// </summary>
		public void Event()
		{
			if (!eventStage && 
				usrSchedule.rankStatus == EventStatus.RankStarted) 
			{
				scrollToRow = 0;
				eventStage = true;

				_stageEntries.Clear ();
				questInOtherPlanetsLocked = true;

				var sh = RepositoryDao<CfgSchedule>.Get (usrSchedule.cfgScheduleId);
				for(var i = 0; i < sh.stages.Length; i++)
				{
					var cfgStage = Service.BattleService.GetCfgStageById(sh.stages[i]);

					_stageEntries.Add(new StageEntryVM.Parameters{ cfgStage = cfgStage, pos = Vector3.zero, 
						stageIndex = i, usrSchedule = usrSchedule, planetId = planetId});

					if (acc.IsEventStageCleared (i, usrSchedule)) 
					{
						// Example: with 10 stages and stage 8 as the last cleared, the target is
						// min(8, 7) = 7.
						scrollToRow = Mathf.Min (i, sh.stages.Length - pveRowOnScreen + 1);
					}
				}

				// Stores the account's current planet, not planetId, as the battle planet.
				PlayerPrefs.SetString ("battle planet", acc.currentPlanetId);

				this.OnPropertyChanged (() => stageEntries);
			}
		}

		/// <summary>
		/// Runs only when eventStage is true, so a repeated call is a no-op. The action stays
		/// locked if any stage is uncleared, and the scroll targets the last cleared stage.
		/// </summary>
		public void Quests()
		{
			if (eventStage) 
			{
				eventStage = false;
				scrollToRow = 0;

				var planet = Service.MapService.GetCfgPlanet (planetId);

				questInOtherPlanetsLocked = false;
				_stageEntries.Clear ();
				for(var i = 0; i < planet.stages.Length; i++)
				{
					var cfgStage = Service.BattleService.GetCfgStageById(planet.stages[i]);

					// Positions come from mapPos by the same index, so mapPos must be at least as
					// long as stages.
					_stageEntries.Add(new StageEntryVM.Parameters{ cfgStage = cfgStage, pos = planet.mapPos[i].v, 
						stageIndex = i, usrSchedule = null, planetId = planetId});

					if (!acc.IsStageCleared (i, planetId)) 
					{
						questInOtherPlanetsLocked = true;
					} 
					else 
					{
						// Example: with 3 stages, 3 - 4 + 1 = 0, so the list never scrolls.
						scrollToRow = Mathf.Min (i, planet.stages.Length - pveRowOnScreen + 1);
					}
				}
					
				PlayerPrefs.SetString ("battle planet", planetId);

				this.OnPropertyChanged (() => stageEntries);
			}
		}

		public void Next()
		{
			var nextPlanetId = Service.MapService.NextPlanetWon (planetId);
			if (nextPlanetId != null) 
			{
				planetId = nextPlanetId;
				PlanetUpdated ();
				// Forces eventStage true so the following Quests call rebuilds the list for the
				// new planet.
				eventStage = true;
				Quests ();

				// close the existing PanelEnemyEncountered view
				var panel = VMManager.ResolveSingle<PanelEnemyEncounteredVM>( e => !e.closed);

				if (panel != null) 
				{
					panel.Close ();
				}

				// Raised without any change to clickQuest, as a signal to the view.
				this.OnPropertyChanged (() => clickQuest);
			}
		}

		/// <summary>
		/// Same steps as Next, toward the previous won planet.
		/// </summary>
		public void Prev()
		{
			var prevPlanetId = Service.MapService.PrevPlanetWon (planetId);
			if (prevPlanetId != null) 
			{
				planetId = prevPlanetId;
				PlanetUpdated ();
				eventStage = true;
				Quests ();

				// close the existing PanelEnemyEncountered view
				var panel = VMManager.ResolveSingle<PanelEnemyEncounteredVM>( e => !e.closed);

				if (panel != null) 
				{
					panel.Close ();
				}

				this.OnPropertyChanged (() => clickQuest);
			}
		}
		/// <summary>
		/// Replaces the stored reference without closing a popup already held there.
		/// </summary>
		public void AssignPopup(BaseVM baseVm)
		{
			popup = baseVm;
		}

        public class Parameters
	    {
	    }
	}
}
