/*
 * Builds the galaxy map and keeps it in step with the player's account. Once login is done, the
 * constructor creates one planet view model per configured planet and one route view model per
 * configured path between two of those planets. It then creates the player marker, a UI overlay
 * and markers for started mining and scouting fleets, and binds account changes to route
 * highlighting, fleet syncing and re-centring. Focus computes the map `position` from a pending
 * planet, a system number or the player marker. Update refreshes the player's position and arrival
 * text about once a second, and Dispose closes every child and unbinds the account.
 */
using Model.Atlas;
using System.Collections.Generic;
using Model.Game;
using Model.Battle;
using Model;
using System.Linq;

namespace ViewModel
{
	/// <summary>
	/// Defines the <see cref="GalaxyMapVM" />
	/// </summary>
	[ViewModel(typeof(View.GalaxyMapView))]
	public class GalaxyMapVM : BaseVM
	{
		/// <summary>
		/// Keyed by planet repoId, so paths, focus requests and recommendations can only name
		/// planets that were present when CreateMap ran.
		/// </summary>
		private Dictionary<string, PlanetVM> _planetVms;

		private List<UiRouteVM> _uiRouteVms;

		/// <summary>
		/// This is the only collection created up front. The others stay null until CreateMap gets
		/// past the login check, which is why Dispose null-checks them.
		/// </summary>
		private List<MapFleetVM> _mapFleetVms = new List<MapFleetVM>();

		private UiPlanetVM[] uiPlanetVms;

		/// <summary>
		/// Created by CreateUIGalaxyMap and closed in Dispose.
		/// </summary>
		private UiGalaxyMapVM uiGalaxyMapVm;

		private MapPlayerVM _mapPlayerVm;

		private UnityEngine.Vector3 _position;

		private UnityEngine.Vector3 _playerPos;

		/// <summary>
		/// An empty string means no planet is pending. Focus consumes a pending planet by resetting
		/// this to empty.
		/// </summary>
		private string _planetToFocus;

		/// <summary>
		/// Focus treats only values above zero as a system to centre on.
		/// </summary>
		private int _systemToFocus;

		private bool _highlightNextPlanet;

		private bool _panEnabled = true;

		/// <summary>
		/// Collects the handlers returned by the three Bind calls in CreateMap, so Dispose can
		/// remove them with one Unbind.
		/// </summary>
		private System.ComponentModel.PropertyChangedEventHandler gameAccountHandler;

		private UsrGameAccount acc;

		/// <summary>
		/// Update runs its refresh only when the accumulated frame time reaches this value, then
		/// resets the total to zero and drops any remainder. For example, frames of 0.4 s
		/// accumulate 0.4, 0.8, 1.2, so the refresh runs on the third frame.
		/// </summary>
		private float checkInterval = 1.0f; //in seconds

		private float accumulatedTime = 0f;

		/// <summary>
		/// Initializes a new instance of the <see cref="GalaxyMapVM"/> class.
		/// </summary>
		/// <param name="parameterBundle">The parameterBundle<see cref="VMBundle"/></param>
		public GalaxyMapVM(VMBundle parameterBundle = null) : base(null)
		{
			// The bundle is handled here rather than passed to the base. The focus parameters must
			// be applied before CreateMap, which reads planetToFocus to decide each planet's
			// highlight.
			if (parameterBundle != null)
			{
				UpdateContent(parameterBundle.Read<Parameters>());
			}

			// If login is not done, this returns early, leaving the planets, routes and player
			// marker null.
			CreateMap();
		}

		/// <summary>
		/// Gets the planetVms
		/// </summary>
		public Dictionary<string, PlanetVM> planetVms
		{
			get
			{
				return _planetVms;
			}

			private set
			{
				SetProperty(ref _planetVms, value, () => planetVms);
			}
		}

		/// <summary>
		/// Gets the uiRouteVms
		/// </summary>
		public List<UiRouteVM> uiRouteVms
		{
			get
			{
				return _uiRouteVms;
			}

			private set
			{
				SetProperty(ref _uiRouteVms, value, () => uiRouteVms);
			}
		}

		/// <summary>
		/// Gets the mapFleetVms
		/// </summary>
		public List<MapFleetVM> mapFleetVms
		{
			get
			{
				return _mapFleetVms;
			}

			private set
			{
				SetProperty(ref _mapFleetVms, value, () => mapFleetVms);
			}
		}

		/// <summary>
		/// Gets the mapPlayerVm
		/// </summary>
		public MapPlayerVM mapPlayerVm
		{
			get
			{
				return _mapPlayerVm;
			}

			private set
			{
				SetProperty(ref _mapPlayerVm, value, () => mapPlayerVm);
			}
		}

		/// <summary>
		/// Gets the position
		/// </summary>
		public UnityEngine.Vector3 position
		{
			get
			{
				return _position;
			}

			private set
			{
				SetProperty(ref _position, value, () => position);
			}
		}

		/// <summary>
		/// Gets the playerPos
		/// </summary>
		public UnityEngine.Vector3 playerPos
		{
			get
			{
				return _playerPos;
			}

			private set
			{
				SetProperty(ref _playerPos, value, () => playerPos);
			}
		}

		/// <summary>
		/// Gets the planetToFocus
		/// </summary>
		public string planetToFocus
		{
			get
			{
				return _planetToFocus;
			}

			private set
			{
				SetProperty(ref _planetToFocus, value, () => planetToFocus);
			}
		}

		/// <summary>
		/// Gets the systemToFocus
		/// </summary>
		public int systemToFocus
		{
			get
			{
				return _systemToFocus;
			}

			private set
			{
				SetProperty(ref _systemToFocus, value, () => systemToFocus);
			}
		}

		/// <summary>
		/// Gets the highlightNextPlanet
		/// </summary>
		public bool highlightNextPlanet
		{
			get
			{
				return _highlightNextPlanet;
			}

			private set
			{
				SetProperty(ref _highlightNextPlanet, value, () => highlightNextPlanet);
			}
		}

		public bool panEnabled
		{
			get
			{
				return _panEnabled;
			}

			private set
			{
				SetProperty(ref _panEnabled, value, () => panEnabled);
			}
		}

		/// <summary>
		/// The CreateMap
		/// </summary>
		private void CreateMap()
		{
			// Without a completed login, nothing is created and no account binding is made.
			if (!Service.GameAccountService.loginDone)
			{
				return;
			}

			var cfgs = RepositoryDao<CfgPlanet>.GetAll();

			planetVms = new Dictionary<string, PlanetVM>();
			foreach (KeyValuePair<string, CfgPlanet> entry in cfgs)
			{
				var parameters = new VMBundle();
				var planetVmParameter = new PlanetVM.Parameters();

				planetVmParameter.cfgPlanet = entry.Value;
				planetVmParameter.galaxyMapVm = this;
				// Only the planet whose repoId equals the requested focus planet starts
				// highlighted.
				planetVmParameter.highlight = planetToFocus == entry.Value.repoId;
				parameters.Write(planetVmParameter);

				// If two entries share a repoId, the later one replaces the earlier one in the
				// dictionary.
				planetVms[entry.Value.repoId] = CreateViewModel<PlanetVM>(parameters);
				planetVms[entry.Value.repoId].AssignRoot("3DRoot");
			}

			var cfgpaths = RepositoryDao<CfgPath>.GetAll();
			uiRouteVms = new List<UiRouteVM>();
			foreach (KeyValuePair<string, CfgPath> entry in cfgpaths)
			{
				var parameters = new VMBundle();
				var parameter = new UiRouteVM.Parameters();
				// The path's endpoints are looked up by repoId, so both must already exist among
				// the planets created above.
				parameter.from = planetVms[entry.Value.from];
				parameter.to = planetVms[entry.Value.to];
				parameter.galaxyMapVm = this;
				parameters.Write(parameter);
				var vm = CreateViewModel<UiRouteVM>(parameters);
				vm.AssignRoot("3DRoot");
				uiRouteVms.Add(vm);
			}

			// The player marker must exist before UpdateRouteColor and UpdatePosition run below,
			// because both call mapPlayerVm.UpdatePos. The map service data is loaded before any
			// position or route query.
			acc = Service.GameAccountService.GetUsrGameAccount();
			Service.MapService.instance.LoadData();
			CreateMe();
			CreateUIGalaxyMap();
			UpdateMiningFleets();

			// Each Bind returns its handler. Combining them here lets Dispose unbind all three
			// together.
			gameAccountHandler += Bind(acc, g => g.targetPlanetId, UpdateRouteColor);
			gameAccountHandler += Bind(acc, g => g.stageDict, UpdateMiningFleets);
			gameAccountHandler += Bind(acc, g => g.currentPlanetId, UpdatePosition);

			// These are called once directly, so the starting route colours, player position and
			// focus are applied without waiting for an account change.
			UpdateRouteColor();
			UpdatePosition();
		}

		/// <summary>
		/// Matches fleet markers to the account's stages, for the mining and scouting types 1–6
		/// only. A started stage with no open marker gets a new marker. An open marker whose stage
		/// is no longer started is closed and removed. Stages of any other type are ignored.
		/// </summary>
		private void UpdateMiningFleets()
		{
			bool update = false;

			foreach (KeyValuePair<string, UsrStage> entry in acc.stageDict)
			{
				var stage = entry.Value;


				// Only markers that are not closed are matched, and only the first one found for
				// the stage's fleet type.
				var mapFleet = mapFleetVms.FirstOrDefault(e => !e.closed && e.fleetType == stage.stageType);
				switch (stage.stageType)
				{
					case FleetType.Mining1:
					case FleetType.Mining2:
					case FleetType.Mining3:
					case FleetType.Mining4:
					case FleetType.Mining5:
					case FleetType.Mining6:
					case FleetType.Explore1:
					case FleetType.Explore2:
					case FleetType.Explore3:
					case FleetType.Explore4:
					case FleetType.Explore5:
					case FleetType.Explore6:
						if (mapFleet == null)
						{
							if (stage.started)
							{
								mapFleet = MapFleetVM.Create(stage);
								mapFleet.AssignRoot("3DRoot");
								_mapFleetVms.Add(mapFleet);
								update = true;
							}
						}
						else
						{
							if (!stage.started)
							{
								mapFleet.Close();
								_mapFleetVms.Remove(mapFleet);
								update = true;
							}
						}
						break;
				}
			}

			if (update)
			{
				// The list is changed in place through its backing field, so the change notice is
				// raised by hand, once, and only when a marker was added or removed.
				OnPropertyChanged( () => mapFleetVms);
			}
		}

		/// <summary>
		/// The CreateMe
		/// </summary>
		private void CreateMe()
		{
			var parameters = new VMBundle();
			var parameter = new MapPlayerVM.Parameters();
			parameter.galaxyMapVm = this;
			var acc = Service.GameAccountService.GetUsrGameAccount();
			parameter.name = acc.name;
			bool hasTarget = false;
			// hasTarget is required by the ref signature but is not used here. The marker simply
			// starts at whatever position the map service reports.
			parameter.pos = Service.MapService.instance.GetCurrentPosition(ref hasTarget);
			parameters.Write(parameter);
			mapPlayerVm = CreateViewModel<MapPlayerVM>(parameters);
			mapPlayerVm.AssignRoot("3DRoot");
		}

		/// <summary>
		/// Highlights the route segments on the way from the start planet to the target planet, or
		/// clears every segment when no target is set. It then moves the player marker to its
		/// current position.
		/// </summary>
		private void UpdateRouteColor()
		{
			var acc = Service.GameAccountService.GetUsrGameAccount();

			// An empty targetPlanetId means no journey is under way.
			if (acc.targetPlanetId != string.Empty)
			{
				var route = Service.MapService.instance.FindRoute(acc.startPlanetId, acc.targetPlanetId);
				// Starting at i = 1 pairs each planet id with the one before it. For a route [A,
				// B, C], the edges A–B and B–C are highlighted, whichever way each route view
				// model is oriented. A route with fewer than two ids highlights nothing.
				for (int i = 1; i < route.planetIds.Length; i++)
				{
					foreach (var entry in uiRouteVms)
					{
						if ((entry.from.cfgPlanet.repoId == route.planetIds[i] && entry.to.cfgPlanet.repoId == route.planetIds[i - 1]) ||
							(entry.from.cfgPlanet.repoId == route.planetIds[i - 1] && entry.to.cfgPlanet.repoId == route.planetIds[i]))
						{
							entry.UpdateColor(true);
							// The loop stops at the first route view model linking the pair, so a
							// duplicate link between the same two planets is not coloured.
							break;
						}
					}
				}
			}
			else
			{
				foreach (var entry in uiRouteVms)
				{
					entry.UpdateColor(false);
				}
			}
			bool hasTarget = false;
			mapPlayerVm.UpdatePos(Service.MapService.instance.GetCurrentPosition(ref hasTarget));
		}

		private void CreateUIGalaxyMap()
		{
			var parameters = new VMBundle();
			var parameter = new UiGalaxyMapVM.Parameters();
			parameter.galaxyMapVm = this;
			parameters.Write(parameter);
			// Unlike the other children, the overlay is not assigned to "3DRoot".
			uiGalaxyMapVm = CreateViewModel<UiGalaxyMapVM>(parameters);
		}

		/// <summary>
		/// The UpdateContent
		/// </summary>
		/// <param name="parameters">The parameters<see cref="Parameters"/></param>
		public void UpdateContent(Parameters parameters)
		{
			// This runs from the constructor before CreateMap, so planetToFocus is already set
			// when the planets take their highlight flags.
			this.planetToFocus = parameters.planetToFocus;
			this.highlightNextPlanet = parameters.highlightNextPlanet;
			this.systemToFocus = parameters.systemToFocus;
		}

		public void RecommendPlanets()
		{
			// The break means only the first recommended planet is used. An empty result changes
			// nothing.
			var path = Service.MapService.instance.RecommendedPlanetsForBattle();
			foreach (var planet in path)
			{
				planetVms[planet.repoId].Recommend();
				planetVms[planet.repoId].Highlight(true);
				// planetToFocus is set before Focus because Focus reads the value and then clears
				// it. Setting it again afterwards leaves the recommended planet recorded.
				planetToFocus = planet.repoId;
				Focus();
				planetToFocus = planet.repoId;
				break;
			}
		}

		public void RecommendPlanetForEvent()
		{
			var path = Service.EventService.RecommendedPlanetForEvent();
			// The returned id is used directly as a dictionary key, so it must name a planet on
			// the map.
			planetVms[path].Recommend();
			planetToFocus = path;
			Focus();
			planetToFocus = path;
		}

		/// <summary>
		/// The Dispose
		/// </summary>
		public override void Dispose()
		{
			if (uiRouteVms != null)
			{
				foreach (var entry in uiRouteVms)
				{
					entry.Close();
				}
			}

			if (planetVms != null)
			{
				foreach (var entry in planetVms)
				{
					entry.Value.Close();
				}
			}

			if (mapPlayerVm != null)
			{
				mapPlayerVm.Close();
			}

			if (uiGalaxyMapVm != null)
			{
				uiGalaxyMapVm.Close();
			}

			// Closes every open MapFleetVM known to the manager, not just the ones in mapFleetVms.
			// ToArray takes a snapshot first, so the closing does not happen while the query is
			// still being enumerated.
			var fleets = VMManager.ResolveMult<MapFleetVM>(e => !e.closed).ToArray();
			foreach(var entry in fleets)
			{
				entry.Close();
			}

			UsrGameAccount acc = Service.GameAccountService.GetUsrGameAccount();
			// Removes all three account bindings made in CreateMap through the combined handler.
			Unbind(acc, gameAccountHandler);

			base.Dispose();
		}

		public void FocusSystem(int system)
		{
			systemToFocus = system;
			Focus();
		}

		public void FocusPosition(UnityEngine.Vector3 pos)
		{
			// Writes the backing field and raises the change notice itself, so every call sends a
			// notification.
			_position = pos;
			OnPropertyChanged(() => position);
		}

		public void FocusToCurrentPlanet()
		{
			// Clearing both the planet and the system makes Focus fall back to the player marker.
			planetToFocus = string.Empty;
			systemToFocus = 0;
			Focus();
		}

		/// <summary>
		/// Chooses the map position by priority: a pending planet first, then a system number,
		/// otherwise the player marker. Each case uses the negated local position of its target. A
		/// pending planet is cleared once used, but systemToFocus is kept.
		/// </summary>
		public void Focus()
		{
			if (planetToFocus != string.Empty)
			{
				var vm = planetVms[planetToFocus];
				_position = new UnityEngine.Vector3(-vm.view.transform.localPosition.x, -vm.view.transform.localPosition.y, 0);
				planetToFocus = string.Empty;
			}
			else if (systemToFocus > 0)
			{
				// Centres on the midpoint of the extremes of the negated planet positions in that
				// system. The extremes start at the first matching planet.
				UnityEngine.Vector2 max = UnityEngine.Vector2.zero, min = UnityEngine.Vector2.zero;
				bool found = false;
				foreach(var entry in planetVms)
				{
					if (entry.Value.cfgPlanet.system == systemToFocus)
					{
						var x = -entry.Value.view.transform.localPosition.x;
						var y = -entry.Value.view.transform.localPosition.y;

						if (!found)
						{
							max = new UnityEngine.Vector2(x, y);
							min = max;
							found = true;
						}

						// max keeps the smallest x and the largest y, and min keeps the largest x
						// and the smallest y; the midpoint comes out the same. For planets at
						// local (2,4) and (6,0), the negated points are (-2,-4) and (-6,0). That
						// gives max (-6,0) and min (-2,-4), so the position is (-4,-2,0).
						max.x = UnityEngine.Mathf.Min(max.x, x);
						max.y = UnityEngine.Mathf.Max(max.y, y);
						min.x = UnityEngine.Mathf.Max(min.x, x);
						min.y = UnityEngine.Mathf.Min(min.y, y);
					}
				}
				// If no planet belongs to the system, both extremes stay zero and the map centres
				// on the origin.
				_position = new UnityEngine.Vector3((max.x + min.x) / 2.0f, (max.y + min.y) / 2.0f, 0);
			}
			else
			{
				_position = new UnityEngine.Vector3(-mapPlayerVm.view.transform.localPosition.x, -mapPlayerVm.view.transform.localPosition.y, 0);
			}
			OnPropertyChanged(() => position);
		}

		void UpdatePosition()
		{
			bool hasTarget = false;
			// Runs when the current planet changes: the marker is moved first, so that when
			// nothing else is pending, Focus reads the marker's view position.
			mapPlayerVm.UpdatePos(Service.MapService.instance.GetCurrentPosition(ref hasTarget));
			Focus();
		}

		public override void Update(float deltaTime)
		{
			// The base update runs every frame. Only the work below is limited to the check
			// interval.
			base.Update(deltaTime);
			accumulatedTime += deltaTime;

			if (accumulatedTime < checkInterval)
			{
				return;
			}

			accumulatedTime = 0;

			UsrGameAccount acc = Service.GameAccountService.GetUsrGameAccount();
			// While travelling, the marker position and the remaining-time text are refreshed. A
			// set cfgSmugglingId chooses the smuggling estimate over the normal one. With no
			// target, the time text is cleared.
			if (acc.targetPlanetId != string.Empty)
			{
				bool hasTarget = false;
				if (mapPlayerVm != null)
				{
					mapPlayerVm.UpdatePos(Service.MapService.instance.GetCurrentPosition(ref hasTarget));

					if (acc.cfgSmugglingId != string.Empty)
					{
						mapPlayerVm.UpdateTimeRemain(Service.MapService.instance.EstimatedSmulggingArrivalTime());
					}
					else
					{
						mapPlayerVm.UpdateTimeRemain(Service.MapService.instance.EstimatedArrivalTime());
					}
				}
			}
			else
			{
				if (mapPlayerVm != null)
				{
					mapPlayerVm.UpdateTimeRemain(string.Empty);
				}
			}
		}

		/// <summary>
		/// The Create
		/// </summary>
		/// <param name="kPlanetToFocus">The kPlanetToFocus<see cref="string"/></param>
		/// <param name="kSystemToFocus"></param>
		/// <param name="khighlightNextPlanet">The khighlightNextPlanet<see cref="bool"/></param>
		/// <returns></returns>
		public static GalaxyMapVM Create(string kPlanetToFocus = "", int kSystemToFocus = 0, bool khighlightNextPlanet = false)
		{
			VMBundle viewBundle = new VMBundle();

			// The defaults ("" and 0) mean no planet or system focus, so a plain Create centres on
			// the player marker.
			var parameters = new Parameters { planetToFocus = kPlanetToFocus, systemToFocus = kSystemToFocus, highlightNextPlanet = khighlightNextPlanet };

			viewBundle.Write(parameters);

			var vm = CreateViewModel<GalaxyMapVM>(viewBundle);
			vm.AssignRoot("3DRoot");
			return vm;
		}

		public void EnablePan(bool status)
		{
			// Gives outside callers a way to change panEnabled, whose setter is private.
			panEnabled = status;
		}

		/// <summary>
		/// Defines the <see cref="Parameters" />
		/// </summary>
		public class Parameters
		{
			/// <summary>
			/// Defines the planetToFocus
			/// </summary>
			public string planetToFocus;

			/// <summary>
			/// Defines the systemToFocus
			/// </summary>
			public int systemToFocus;

			/// <summary>
			/// Defines the highlightNextPlanet
			/// </summary>
			public bool highlightNextPlanet;
		}
	}
}
