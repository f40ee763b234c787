/*
 * Backs a single planet marker on the galaxy map: it turns a planet config plus the player's
 * account, planet and schedule records into bindable display state such as name, level, lock,
 * weather, owning alliance, event and cleared flags. UpdateContent fills that state once and
 * registers bindings so later changes to the account, planet or schedule records rerun the
 * matching Update methods. A click goes through ToggleButtons, which uses the static
 * currentExpandedVM slot to collapse any other planet's button bar, focuses the map and builds a
 * button bar. The bar's buttons depend on whether the player is on this planet, whether it is
 * locked and whether it has a sub map. Each button leads to a service call whose callback opens a
 * panel, loads the sub map scene or shows an error with a retry.
 */
using System;
using System.Linq;
using Model;
using Model.Atlas;
using Model.Game;
using Model.SubMap;
using Service;
using UnityEngine;
using View;

namespace ViewModel
{
	[ViewModel(typeof(PlanetView))]
	public class PlanetVM : PopupContainerVM
	{
		private CfgPlanet _cfgPlanet;
		private GalaxyMapVM _galaxyMapVm;

		private string _name = "name";
		private bool _focus;
		private bool _isStargate;
		private string _icon = "icon";
		private string _level = string.Empty;
		private string _lord = string.Empty;
		private string _logoBase = string.Empty;
		private string _logoCrest = string.Empty;
		private string _weather = string.Empty;

		private bool _locked;
		private bool _battleStarted;

		private bool _highlight;

		private bool _recommended;

		private bool _hasEvent;
		private bool _cleared;
		private bool _hasAlliance;

		private CfgRoute cfgRoute;
		private UsrGameAccount acc;
		private UsrPlanet usrPlanet;
		private BaseVM popup;
		private UsrSchedule usrSchedule;
		private PanelButtonBarVM panelButtonBarVm;

		private string popupTitle = string.Empty;

		/// <summary>
		/// The bundle is optional; without it no Read happens and the fields keep their placeholder
		/// defaults ("name", "icon") until UpdateContent is called directly.
		/// </summary>
		public PlanetVM(VMBundle parameterBundle = null) 
		{
			if (parameterBundle != null)
			{
				var parameters = parameterBundle.Read<Parameters>();
				UpdateContent(parameters);
			}
		}

		/// <summary>
		/// Input read from the VMBundle; cfgPlanet must be non-null because UpdateContent reads its
		/// fields straight away.
		/// </summary>
		public class Parameters
		{
			public CfgPlanet cfgPlanet;
			public GalaxyMapVM galaxyMapVm;
			public bool highlight;
		}

		/// <summary>
		/// Shared by every PlanetVM, so it tracks only one planet at a time, the one whose button
		/// bar was last opened through ToggleButtons.
		/// </summary>
		public static PlanetVM currentExpandedVM = null;

		public CfgPlanet cfgPlanet { get { return _cfgPlanet; } private set { SetProperty(ref _cfgPlanet, value, () => cfgPlanet); } }

		public GalaxyMapVM galaxyMapVm { get { return _galaxyMapVm; } private set { SetProperty(ref _galaxyMapVm, value, () => galaxyMapVm); } }

		public string name { get { return _name; } set { SetProperty(ref _name, value, () => name); } }

		public bool focus { get { return _focus; } set { SetProperty(ref _focus, value, () => focus); } }

		public bool isStargate { get { return _isStargate; } set { SetProperty(ref _isStargate, value, () => isStargate); } }

		public string icon { get { return _icon; } set { SetProperty(ref _icon, value, () => icon);}}

		public string level { get { return _level; } set { SetProperty(ref _level, value, () => level); }}

		public string lord {get{ return _lord; } set{ SetProperty(ref _lord, value, () => lord); }}

		public string logoBase { get { return _logoBase; } set { SetProperty(ref _logoBase, value, () => logoBase); } }

		public string logoCrest { get { return _logoCrest; } set { SetProperty(ref _logoCrest, value, () => logoCrest); } }

		public string weather { get { return _weather; } set { SetProperty(ref _weather, value, () => weather); } }

		public bool locked { get { return _locked; } set { SetProperty(ref _locked, value, () => locked); } }

		public bool battleStarted { get { return _battleStarted; } set { SetProperty(ref _battleStarted, value, () => battleStarted); } }

		public bool highlight { get { return _highlight; } private set { SetProperty(ref _highlight, value, () => highlight); } }

		public bool recommended { get { return _recommended; } private set { SetProperty(ref _recommended, value, () => recommended); } }

		public bool hasEvent
		{
			get { return _hasEvent; }
			private set { SetProperty(ref _hasEvent, value, () => hasEvent); }
		}

		public bool cleared
		{
			get { return _cleared; }
			private set { SetProperty(ref _cleared, value, () => cleared); }
		}

		public bool hasAlliance
		{
			get { return _hasAlliance; }
			private set { SetProperty(ref _hasAlliance, value, () => hasAlliance); }
		}

		/// <summary>
		/// Order matters here: acc and cfgPlanet are assigned first because every derived value,
		/// binding and Update method below reads them.
		/// </summary>
		public void UpdateContent(Parameters parameters)
		{
			acc = GameAccountService.GetUsrGameAccount();
			cfgPlanet = parameters.cfgPlanet;
			highlight = parameters.highlight;
			galaxyMapVm = parameters.galaxyMapVm;

			name = cfgPlanet.name;
			// For example, a planet and system whose translated names are "Terra" and "Sol" give
			// the title "Terra (Sol)".
			popupTitle = string.Format("{0} ({1})", Language.Get(cfgPlanet.name), Language.Get(cfgPlanet.systemName));
			level = string.Format("{0}{1}", Language.Get("lv"), cfgPlanet.levelReq);
			// The planet is locked while the account level is below the requirement, e.g. account
			// level 9 against levelReq 10 gives true, and level 10 gives false.
			locked = acc.level < cfgPlanet.levelReq;
			icon = string.Format("v8_map_planet{0}", cfgPlanet.dataId);
			// Collects every path that starts or ends at this planet, so both directions of a link
			// are checked.
			var routesForPlanet = from e in RepositoryDao<CfgPath>.GetAll() where e.Value.@from == cfgPlanet.repoId || e.Value.to == cfgPlanet.repoId select e;
			foreach (var route in routesForPlanet)
			{
				// Each path is judged by its far end: if that planet lies in a different system,
				// this planet is a stargate and the loop stops at the first such path.
				if (route.Value.from == cfgPlanet.repoId)
				{
					var toPlanet = RepositoryDao<CfgPlanet>.Get(route.Value.to);
					if (toPlanet.systemName != cfgPlanet.systemName)
					{
						this.isStargate = true;
						break;
					}
				}
				else
				{
					var fromPlanet = RepositoryDao<CfgPlanet>.Get(route.Value.from);
					if (fromPlanet.systemName != cfgPlanet.systemName)
					{
						this.isStargate = true;
						break;
					}
				}
			}

			// Picks the first schedule that lists this planet and whose rank status is
			// RankStarted; with no match FirstOrDefault returns the default pair, whose Value is
			// null, and the event binding is skipped.
			usrSchedule = RepositoryDao<UsrSchedule>.GetAll().Where(e => e.Value.planetIds.Contains(cfgPlanet.repoId) && e.Value.rankStatus == EventStatus.RankStarted).FirstOrDefault().Value;
			if (usrSchedule != null)
			{
				this.Bind(usrSchedule, u => u.rankStatus, UpdateScheduleStatus);
				UpdateScheduleStatus();
			}

			usrPlanet = MapService.GetUsrPlanet(cfgPlanet.repoId);
			// Weather, alliance and battle state exist only when the player has a record for this
			// planet; without one these properties keep their defaults.
			if (usrPlanet != null)
			{
				this.Bind(usrPlanet, u => u.status, UpdateStatus);
				UpdateStatus();

				this.Bind(usrPlanet, u => u.allianceId, UpdateLord); 
				this.BindValue(usrPlanet, u => u.battleStarted, () => this.battleStarted);
				UpdateLord();
			}
				
			Bind(acc, g => g.selectedAdvQuest, UpdateHighlight);

			// The stage binding is registered only while the planet is not yet cleared; a planet
			// cleared on load never listens for unlockedstageInPlanets.
			UpdateCleared();
			if (!cleared)
			{
				Bind(acc, g => g.unlockedstageInPlanets, UpdateCleared);
			}

			UpdateHighlight();
		}

		private void UpdateLord()
		{
			// An alliance counts as present only when allianceId is non-empty; the else branch
			// clears the flag but leaves the last lord and logo strings as they were.
			if (usrPlanet != null && usrPlanet.allianceId != String.Empty)
			{
				hasAlliance = true;
				// The formatted alliance name is placed between the bracketed "[ffc864]" prefix
				// and "[-]", and the logo keys join the service prefixes with the planet's logo
				// ids.
				lord = string.Format("{0}{1}[-]", "[ffc864]", GameAccountService.PlayerName(usrPlanet.allianceName, usrPlanet.allianceTag));
				logoBase = AllianceService.LogoBaseKey + usrPlanet.logoBase;
				logoCrest = AllianceService.LogoCrestKey + usrPlanet.logoCrest;
			}
			else
			{
				hasAlliance = false;
			}
		}

		private void UpdateCleared()
		{
			cleared = acc.IsAllPlanetStagesCleared(cfgPlanet);		
		}

		private void UpdateHighlight()
		{
			// Only an unfinished quest (progress below 1.0) can light the planet, and this method
			// only ever sets highlight to true; turning it off happens in ToggleButtons or
			// Highlight.
			if (acc.selectedAdvQuest != null && acc.selectedAdvQuest.progress < 1.0f)
			{
				switch (acc.selectedAdvQuest.questType)
				{
					case QuestType.Mining:
				    case QuestType.Smuggling:
				    case QuestType.MiningMin:
				    case QuestType.SmugglingMin:
						// Mining and scouting style quests highlight the planet the player is
						// currently on.
						if (acc.currentPlanetId == cfgPlanet.repoId)
						{
							highlight = true;
						}
						break;
					case QuestType.Travel:
						// A Travel quest highlights only when its req is 1 and this planet's
						// repoId is "2".
						if (acc.selectedAdvQuest.req == 1 && cfgPlanet.repoId == "2")
						{
							highlight = true;
						}
						break;
				}
			}
		}

		private void UpdateScheduleStatus()
		{
			// Both the announced and the running phase count as an event; any other status clears
			// the flag.
			switch (usrSchedule.rankStatus)
			{
				case EventStatus.Noticed:
				case EventStatus.RankStarted:
					hasEvent = true;
					break;
				default:
					hasEvent = false;
					break;
			}
		}

		private void UpdateStatus()
		{
			// Each listed status maps to its own weather icon index 0 to 5; a status not listed
			// here leaves the previous icon in place.
			switch (usrPlanet.status)
			{
				case PlanetStatus.Normal:
					weather = "v8_weather_icon0";
					break;
				case PlanetStatus.SolarFlares:
					weather = "v8_weather_icon1";
					break;
				case PlanetStatus.CoronalMassEjection:
					weather = "v8_weather_icon2";
					break;
				case PlanetStatus.SpaceDebris:
					weather = "v8_weather_icon3";
					break;
				case PlanetStatus.Radiation:
					weather = "v8_weather_icon4";
					break;
				case PlanetStatus.MeteorStorm:
					weather = "v8_weather_icon5";
					break;
			}
		}

		public void ToggleButtons()
		{
			// The slot check below runs before reassignment so the bar of the previously expanded
			// planet, including this one, is closed first.
			highlight = false;  // Hide yellow highlight whenever the planet clicked

			if (currentExpandedVM != null)
			{
				currentExpandedVM.HideButtons();
			}

			// Clicking the already expanded planet empties the slot, while any other click claims
			// it; ShowButtons still runs in both branches.
			if (currentExpandedVM == this)
			{
				currentExpandedVM = null;
			}
			else
			{
				currentExpandedVM = this;
			}

			this.focus = true;
			// Passes the negated local position of this planet's view to the map's FocusPosition.
			galaxyMapVm.FocusPosition(-view.transform.localPosition);
			ShowButtons();
		}

		public void HideButtons()
		{
			PopupContainerVM.ClosePopup();
			focus = false;
			// Dropping the reference lets the next ShowButtons build a new bar instead of
			// returning early.
			panelButtonBarVm = null;
		}

		/// <summary>
		/// Clears focus, closes the container popup immediately and closes the energy refill popup
		/// that Travel may have stored before the base cleanup.
		/// </summary>
		public override void Dispose()
		{
			this.focus = false;
			PopupContainerVM.ClosePopupNow();
			if (popup != null)
			{
				popup.Close();
				popup = null;
			}
			base.Dispose();
		}

		private void AddFocusToButtonBar ()
		{
			if (panelButtonBarVm != null)
			{
				// The handler is declared as null first so the lambda can refer to itself; it
				// clears focus when the bar closes and then unsubscribes, so it runs once per bar.
				Action OnClose = null;
				OnClose = () => {
					this.focus = false;
					if (panelButtonBarVm != null)
					{
						panelButtonBarVm.onClose -= OnClose;
					}
				};
				panelButtonBarVm.onClose += OnClose;
			}
		}

		public void ShowButtons()
		{
			// An open bar is left as it is; a new one is built only when there is none or the
			// previous one reports closed.
			if (panelButtonBarVm != null && !panelButtonBarVm.closed)
			{
				return;
			}

			this.recommended = false;

			// Each quest flag is true only when the selected quest has that type and achieved is
			// still below req, e.g. achieved 2 of req 3; the flag is passed along with the
			// matching button.
			var miningQuest = acc.selectedAdvQuest != null && (acc.selectedAdvQuest.questType == QuestType.Mining || acc.selectedAdvQuest.questType == QuestType.MiningMin) && (acc.selectedAdvQuest.achieved < acc.selectedAdvQuest.req);
			var travelQuest = acc.selectedAdvQuest != null && acc.selectedAdvQuest.questType == QuestType.Travel && (acc.selectedAdvQuest.achieved < acc.selectedAdvQuest.req);
			var smugglingQuest = acc.selectedAdvQuest != null && (acc.selectedAdvQuest.questType == QuestType.Smuggling || acc.selectedAdvQuest.questType == QuestType.SmugglingMin) && (acc.selectedAdvQuest.achieved < acc.selectedAdvQuest.req);

			// Closes whatever bar the player marker has open before this planet's bar is created.
			UiMapPlayerVM.CloseActiveButtonBar ();
			CfgSubMap cfgSubMap = RepositoryDao<CfgSubMap>.Get(cfgPlanet.repoId);
			if (acc.currentPlanetId == cfgPlanet.repoId)
			{ 
				// Current planet
				if (cfgSubMap != null)
				{
					// On the player's current planet the bar offers Ground (only with a sub map
					// config), Mining, Scouting, Info and Rank.
					this.panelButtonBarVm = PanelButtonBarVM.CreateButtonBar(
						popupTitle,
						"Ground", string.Empty, "v8_map_btn_icon_ground", this.GetCurrentUsrSubMap,
						false, false, 0, "07_sfx/sfx generic click",
						"Mining", string.Empty, "v8_map_btn_icon_mining",  this.Mining, miningQuest,
						false, 0, "07_sfx/sfx generic click",
						"Scouting", string.Empty, "v8_map_btn_icon_smuggling", this.Scouting, smugglingQuest,
						false, 0, "07_sfx/sfx generic click",
						"Info", string.Empty, "v8_map_btn_icon_info", this.Info,
						false, false, 0, "07_sfx/sfx generic click",
						"Rank", string.Empty, "v8_map_btn_icon_event", this.Rank,
						false, false, 0, "07_sfx/sfx generic click");
				} 
				else
				{
					this.panelButtonBarVm = PanelButtonBarVM.CreateButtonBar(
						popupTitle,
						"Mining", string.Empty, "v8_map_btn_icon_mining", this.Mining, miningQuest,
						false, 0, "07_sfx/sfx generic click",
						"Scouting", string.Empty, "v8_map_btn_icon_smuggling", this.Scouting, smugglingQuest,
						false, 0, "07_sfx/sfx generic click",
						"Info", string.Empty, "v8_map_btn_icon_info", this.Info,
						false, false, 0, "07_sfx/sfx generic click",
						"Rank", string.Empty, "v8_map_btn_icon_event", this.Rank,
						false, false, 0, "07_sfx/sfx generic click");
				}
				AddFocusToButtonBar();
			}
			else
			{
				// Find Route
				this.cfgRoute = MapService.instance.FindRoute(acc.currentPlanetId, cfgPlanet.repoId);
				MapService.instance.PrintRoute(acc.currentPlanetId, cfgPlanet.repoId);
				if (!locked)
				{
					// The cost label joins the translated "AP" text and the route's TravelAP
					// formatted with N0, e.g. a cost of 1200 shows as "AP x 1,200" under an
					// English culture.
					string energyMessage = string.Format("{0} x {1:N0}", Language.Get("AP"), MapService.instance.TravelAP(cfgRoute));
					if (cfgSubMap != null)
					{
						// On an unlocked remote planet the bar offers Ground (only with a sub map
						// config), Travel with its AP cost, Info and Rank.
						this.panelButtonBarVm = PanelButtonBarVM.CreateButtonBar(
							popupTitle,
							"Ground", string.Empty, "v8_map_btn_icon_ground", this.GetCurrentUsrSubMap,
							false, false, 0, "07_sfx/sfx generic click",
							"Travel", energyMessage, "v8_map_btn_icon_travel", this.Travel, travelQuest,
							false, 0, "07_sfx/sfx generic click", 
							"Info", string.Empty, "v8_map_btn_icon_info", this.Info,
							false, false, 0, "07_sfx/sfx generic click",
							"Rank", string.Empty, "v8_map_btn_icon_event", this.Rank,
							false, false, 0, "07_sfx/sfx generic click");
					} 
					else 
					{
						this.panelButtonBarVm = PanelButtonBarVM.CreateButtonBar(
							popupTitle,
							"Travel", energyMessage, "v8_map_btn_icon_travel", this.Travel, travelQuest,
							false, 0, "07_sfx/sfx generic click",
							"Info", string.Empty, "v8_map_btn_icon_info", this.Info,
							false, false, 0, "07_sfx/sfx generic click",
							"Rank", string.Empty, "v8_map_btn_icon_event", this.Rank,
							false, false, 0, "07_sfx/sfx generic click");
					}
					AddFocusToButtonBar();
				}
				else
				{
					// Locked remote planets reach this branch, where the bar is built from the
					// Info and Rank buttons.
					if (!locked && cfgSubMap != null)
					{
						this.panelButtonBarVm = PanelButtonBarVM.CreateButtonBar(
							popupTitle,
							"Ground", string.Empty, "v8_map_btn_icon_ground", this.GetCurrentUsrSubMap,
							false, false, 0, "07_sfx/sfx generic click",
							"Info", string.Empty, "v8_map_btn_icon_info", this.Info,
							false, false, 0, "07_sfx/sfx generic click",
							"Rank", string.Empty, "v8_map_btn_icon_event", this.Rank,
							false, false, 0, "07_sfx/sfx generic click");
					}
					else
					{
						this.panelButtonBarVm = PanelButtonBarVM.CreateButtonBar(
							popupTitle,
							"Info", string.Empty, "v8_map_btn_icon_info", this.Info,
							false, false, 0, "07_sfx/sfx generic click",
							"Rank", string.Empty, "v8_map_btn_icon_event", this.Rank,
							false, false, 0, "07_sfx/sfx generic click");
					}
					AddFocusToButtonBar();
				}
			}

			// Once the bar is shown, a selected quest of these types is dropped from the account
			// unless it is mandatory.
			if (acc.selectedAdvQuest != null)
			{
				switch(acc.selectedAdvQuest.questType) {
				case QuestType.Mining:
				case QuestType.Smuggling:
				case QuestType.Travel:
				case QuestType.MiningMin:
				case QuestType.SmugglingMin:
					if (!acc.selectedAdvQuest.mandatory) {
						// Clear it!
						acc.selectedAdvQuest = null;
					}
					break;
				}
			}
		}

		public void LocateMotherShip()
		{
			// Removes every cached fleet position that belongs to another account before
			// requesting the sub map of the planet the player is on.
			var myFleets = RepositoryDao<UsrFleetPos>.GetAll().Values;
			foreach (var fleet in myFleets)
			{
				if (fleet.usrGameAccountId != acc.repoId)
				{
					RepositoryDao<UsrFleetPos>.RemoveFromDict(fleet.repoId);
				}
			}
			SubMapService.GetUsrSubMap(acc.currentPlanetId, LocateMotherShipCallback);
		}

		/// <summary>
		/// On success the sub map scene is loaded for the current planet; on failure the error
		/// dialog offers a retry that runs LocateMotherShip again.
		/// </summary>
		private void LocateMotherShipCallback(bool status)
		{
			if (status)
			{
				this.LoadSubMapScene(acc.currentPlanetId);
			}
			else
			{
				MessageVM.CreateMessage("Error", SubMapService.status, "Retry", LocateMotherShip, true, "Cancel");
			}
		}

		/// <summary>
		/// Requests this planet's sub map; the callback loads its scene or shows the service status
		/// with a retry that calls this method again.
		/// </summary>
		public void GetCurrentUsrSubMap()
		{
			SubMapService.GetUsrSubMap(cfgPlanet.repoId, GetUsrSubMapCallback);
		}

		private void GetUsrSubMapCallback(bool status)
		{
			if (status)
			{
				LoadSubMapScene(cfgPlanet.repoId);
			}
			else  
			{
				MessageVM.CreateMessage("Error", SubMapService.status, "Retry", GetCurrentUsrSubMap, true, "Cancel");
			}
		}

		/// <summary>
		/// Runs the same request as the Ground button, so its result is handled by
		/// GetUsrSubMapCallback.
		/// </summary>
		public void Land()
		{
			GetCurrentUsrSubMap();
		}

		private void LandCallback(bool status)
		{
			if (status)
			{
				this.LoadSubMapScene(cfgPlanet.repoId);
			}
			else
			{
				MessageVM.CreateMessage("Error", SubMapService.status, "Retry", Land, true, "Cancel");
			}
		}

		/// <summary>
		/// Writes the land flags and the target planet id to PlayerPrefs before loading the SubMap
		/// level, so they are stored when the scene starts.
		/// </summary>
		private void LoadSubMapScene(string planetId)
		{
			PlayerPrefs.SetInt("Home Show Land", 1);
			PlayerPrefs.SetInt("Home Show Map", 0);
			PlayerPrefs.SetString("SubMap planet", planetId);
			AppVM.LoadLevel("SubMap", true, true);
		}

		private void Sell()
		{
			HideButtons();
			Create<PanelElementVM>(null);
		}

		/// <summary>
		/// The bar is closed first; the leaderboard panel opens only after MapService reports
		/// success, with this planet's id passed in its bundle.
		/// </summary>
		private void Rank()
		{
			HideButtons();
			MapService.Leaderboard(cfgPlanet.repoId, LeaderboardCallback);
		}

		private void LeaderboardCallback(bool status)
		{
			if (status)
			{
				var parameterBundle = new VMBundle();
				var parameters = new PanelLeaderboardVM.Parameters() {
					cfgPlanetId = cfgPlanet.repoId
				};
				parameterBundle.Write(parameters);
				Create<PanelLeaderboardVM>(parameterBundle);
			}
			else
			{
				MessageVM.CreateMessage("Error", MapService.instance.status);
			}
		}

		/// <summary>
		/// Reloads the player's planet record before the info panel opens, and on failure shows the
		/// service status and stops.
		/// </summary>
		private void Info()
		{
			HideButtons();
			MapService.GetUsrPlanet(cfgPlanet.repoId, InfoCallback);
		}

		private void InfoCallback(bool status)
		{
			if (!status)
			{
				MessageVM.CreateMessage("Error", MapService.instance.status);
				return;
			}

			var parameterBundle = new VMBundle();
			// The panel receives the usrPlanet held on cfgPlanet, not the usrPlanet field bound in
			// UpdateContent.
			var parameters = new PanelPlanetInfoVM.Parameters() {
				cfgPlanet = cfgPlanet,
				usrPlanet = cfgPlanet.usrPlanet,
			};
			parameterBundle.Write(parameters);
			Create<PanelPlanetInfoVM>(parameterBundle);
		}

		private void Abort()
		{
			HideButtons();
			MessageVM.CreateMessage("Confirmation", "Are you sure to abort the current task and go back?", "OK", ConfirmAbort, true, "Cancel");
		}

		private void ConfirmAbort()
		{
			MapService.Abort(null);
		}

		/// <summary>
		/// Does nothing when no mothership position exists; otherwise opens an InstantArrive
		/// consumable panel whose confirmation triggers InstantTakeOffConfimred.
		/// </summary>
		private void TakeOffNow()
		{
			var fleetPos = SubMapService.GetMothershipPos();
			if (fleetPos != null) 
			{
				PopupContainerVM.popupVm = PanelUseConsumableVM.Create(ThingType.InstantArrive, fleetPos, InstantTakeOffConfimred);
			}
		}

		/// <summary>
		/// Takes off from this planet with the chosen consumable or gems; only a failure is
		/// reported, as a dialog with the service status.
		/// </summary>
		private void InstantTakeOffConfimred(string consumableId, bool byGem)
		{
			SubMapService.InstantTakeOff(cfgPlanet.repoId, consumableId, byGem, (status) => {
				if (!status)
				{
					MessageVM.CreateMessage("Error", SubMapService.status, "OK");
				}
			});
		}

		public void Travel()
		{
			var fleetPos = SubMapService.GetMothershipPos();
			// A mothership that is landed on the current planet blocks warping: the notice offers
			// Locate or Instant Arrive, the bar closes and travel stops here.
			if (fleetPos != null && fleetPos.from.IsValid() && fleetPos.planetId == acc.currentPlanetId)
			{
				string message = string.Format(Language.Get("Your mothership is landed in {0} now. You need to take off first before warping."), MapService.GetPlanetName(acc.currentPlanetId));
				MessageVM.CreateMessage("Notice", message, "Locate", LocateMotherShip, "Instant Arrive", TakeOffNow, true, "Cancel");
				HideButtons();
				return;
			}

			// Travel to the planet the player is already on is skipped; the bar is still hidden
			// below.
			if (acc.currentPlanetId != cfgPlanet.repoId)
			{
				this.cfgRoute = MapService.instance.FindRoute(acc.currentPlanetId, cfgPlanet.repoId);
				int ap = MapService.instance.TravelAP(cfgRoute);
				// Travel starts only when energy covers the route cost, e.g. 50 energy against a
				// cost of 60 opens the RefillEnergy consumable panel instead, kept in popup so
				// Dispose can close it.
				if (acc.energy >= ap)
				{
					MapService.Travel(cfgPlanet.repoId, TravelCallback);
				}
				else
				{
					var parameterBundle = new VMBundle();
					var parameters = new PanelUseConsumableVM.Parameters() {
						thingType = ThingType.RefillEnergy
					};
					parameterBundle.Write(parameters);
					popup = BaseVM.CreateViewModel<PanelUseConsumableVM>(parameterBundle);
				}
			}

			HideButtons();
		}

		private void ConfirmTravel()
		{
			MapService.Travel(cfgPlanet.repoId, TravelCallback);
		}

		public void Mining()
		{
			HideButtons();
			// Mining needs cargo space: CargoCap must be above zero before the fleet panel opens
			// with the two mining fleet types.
			if (acc.CargoCap() > 0)
			{
				var parameterBundle = new VMBundle();
				var parameters = new PanelFleetVM.Parameters() {
					fleetTypes = new FleetType[] { FleetType.Mining1, FleetType.Mining2 }
				};
				parameterBundle.Write(parameters);
				Create<PanelFleetVM>(parameterBundle);
			}
			else
			{
				MessageVM.CreateMessage("Notice", "You need cargo hold for mining.", "OK", null, false, "Cancel");
			}
		}

		public void Defense()
		{
			HideButtons();
			var parameterBundle = new VMBundle();
			var parameters = new PanelFleetSetupVM.Parameters() {
				fleetType = FleetType.Defense1
			};
			parameterBundle.Write(parameters);
			Create<PanelFleetSetupVM>(parameterBundle);
		}

		/// <summary>
		/// Lets other code collapse whichever planet bar is currently tracked; it does nothing when
		/// no planet is expanded.
		/// </summary>
		public static void CloseActiveButtonBar()
		{
			if (currentExpandedVM != null)
			{
				currentExpandedVM.HideButtons();
			}
		}

		public void Scouting()
		{
			HideButtons();
			// Scouting checks the same cargo condition as Mining but offers the two explore fleet
			// types.
			if (acc.CargoCap() > 0)
			{
				var parameterBundle = new VMBundle();
				var parameters = new PanelFleetVM.Parameters() {
					fleetTypes = new FleetType[] { FleetType.Explore1, FleetType.Explore2 }
				};
				parameterBundle.Write(parameters);
				Create<PanelFleetVM>(parameterBundle);
			}
			else
			{
				MessageVM.CreateMessage("Notice", "You need cargo hold for scouting.", "OK", null, false, "Cancel");
			}
		}

		public void Recommend()
		{
			this.recommended = true;
		}

		/// <summary>
		/// A failure shows the service status, and the result is forwarded to the AutoPlayVM
		/// instance either way.
		/// </summary>
		private void TravelCallback(bool res) 
		{
			if (!res)
			{
				MessageVM.CreateMessage("Notice", MapService.instance.status, "OK", null, false, "Cancel");
			}
			BaseVM.Instance<AutoPlayVM>(true).TravelCallback(res);
		}

		public void Highlight(bool status)
		{
			this.highlight = status;
		}
	}
}
