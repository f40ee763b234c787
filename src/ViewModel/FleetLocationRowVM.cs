/*
 * Backs one row showing a stage's fleet name, formatted power, planet name and icon. Content is
 * filled only when both cfgStage and cfgPlanet are supplied; otherwise the placeholder strings
 * stay. Go asks for confirmation and then, behind a fade, opens or highlights the planet on the
 * galaxy map and closes any open farm, tech, crews and forge view-models.
 */
using System.Linq;
using Model;
using Model.Atlas;
using Model.Battle;
using Model.Game;
using Service;
using UnityEngine;
using View;

namespace ViewModel
{
	[ViewModel(typeof(FleetLocationRowView))]
	public class FleetLocationRowVM : BaseVM
	{
		public class Parameters
		{
			public CfgStage cfgStage;
			public CfgPlanet cfgPlanet;

			public Parameters()
			{

			}
		}

		/// <summary>
		/// Placeholder texts that stay visible until UpdateContent runs.
		/// </summary>
		private string _fleetName = "fleetName";
		public string fleetName {
			get { return _fleetName; }
			set { SetProperty (ref _fleetName, value, () => fleetName); }
		}

		private string _power = "power";
		public string power {
			get { return _power; }
			set { SetProperty (ref _power, value, () => power); }
		}

		private string _location = "location";
		public string location {
			get { return _location; }
			set { SetProperty (ref _location, value, () => location); }
		}

		private string _distance = "distance";
		public string distance {
			get { return _distance; }
			set { SetProperty (ref _distance, value, () => distance); }
		}

		private string _planetIcon = string.Empty;
		public string planetIcon {
			get { return _planetIcon; }
			set { SetProperty (ref _planetIcon, value, () => planetIcon); }
		}

		private CfgStage _cfgStage;
		public CfgStage cfgStage {
			get { return _cfgStage; }
			set { SetProperty (ref _cfgStage, value, () => cfgStage); }
		}

		private CfgPlanet _cfgPlanet;
		public CfgPlanet cfgPlanet {
			get { return _cfgPlanet; }
			set { SetProperty (ref _cfgPlanet, value, () => cfgPlanet); }
		}

		private bool _isStargate;
		public bool isStargate {
			get { return _isStargate; }
			set { SetProperty (ref _isStargate, value, () => isStargate); }
		}

		/// <summary>
		/// Create passes empty Parameters, so a row made that way keeps its placeholders until
		/// UpdateContent is called directly.
		/// </summary>
		public FleetLocationRowVM(VMBundle parameterBundle = null) : base (null)
		{
			if (parameterBundle != null) {
				Parameters parameters = parameterBundle.Read<Parameters> ();
				if (parameters != null && parameters.cfgStage != null && parameters.cfgPlanet != null) {
					UpdateContent (parameters);
				}
			}
		}

		public void Go()
		{
			MessageVM.CreateMessage ("Confirmation", "Locate the fleet in map?", "OK", () => {
				CallWithFade (ConfirmGo, true, true);
			}, true, "Cancel", null, false);
		}

		/// <summary>
		/// If no galaxy map is open, one is created for this planet; otherwise every open planet is
		/// passed a flag that is true only for this one, so the other planets get false.
		/// </summary>
		private void ConfirmGo()
		{
			PlayerPrefs.SetInt ("Home Show Map", 1);

			GalaxyMapVM galaxyVm = VMManager.ResolveSingle<GalaxyMapVM>(e => { return !e.closed; } );
			if ( galaxyVm == null ) {
				GalaxyMapVM.Create (cfgPlanet.repoId, 0, false);
			} else {
				var planetVms = VMManager.ResolveMult<PlanetVM>(e => { return !e.closed; });
				foreach (PlanetVM pVm in planetVms) {
					pVm.Highlight (pVm.cfgPlanet.repoId == cfgPlanet.repoId);
				}
			}

			// Each of these screens is closed only if an open instance is found.
			FarmVM farmVm = VMManager.ResolveSingle<FarmVM> (e => {
				return !e.closed;
			});
			if (farmVm != null) {
				farmVm.Close ();
			}

			PanelBattleshipTechVM tech = VMManager.ResolveSingle<PanelBattleshipTechVM>(e => { return !e.closed; });
			if (tech != null) {
				tech.Close ();
			}

			PanelCrewsVM crews = VMManager.ResolveSingle<PanelCrewsVM>(e => { return !e.closed; });
			if (crews != null) {
				crews.Close ();
			}

			PanelForgeVM forge = VMManager.ResolveSingle<PanelForgeVM>(e => { return !e.closed; });
			if (forge != null) {
				forge.Close ();
			}
		}

		public static FleetLocationRowVM Create()
		{
			VMBundle subBundle = new VMBundle ();
			Parameters subParameters = new Parameters {
			};
			subBundle.Write (subParameters);
			return BaseVM.CreateViewModel<FleetLocationRowVM> (subBundle);
		}

		/// <summary>
		/// Both cfgStage and cfgPlanet must be non-null, because their members are read without
		/// checks.
		/// </summary>
		public void UpdateContent (Parameters parameters)
		{
			cfgStage = parameters.cfgStage;
			cfgPlanet = parameters.cfgPlanet;

			fleetName = cfgStage.name;
			// N0 adds group separators and drops decimals in the current culture, e.g. 1234567
			// becomes "1,234,567" under en-US.
			power = string.Format ("{0:N0}", cfgStage.power );
			location = cfgPlanet.name;

			// Checks every path touching this planet in either direction; if the planet at the
			// other end has a different systemName, the planet counts as a stargate. For example,
			// a path from planet 5 in system X to planet 9 in system Y marks planet 5.
			var paths = from entry in RepositoryDao<CfgPath>.GetAll () where entry.Value.@from == cfgPlanet.repoId || entry.Value.to == cfgPlanet.repoId select entry;
			foreach (var pair in paths) {
				if (pair.Value.from == cfgPlanet.repoId) {
					var p2 = RepositoryDao<CfgPlanet>.Get( pair.Value.to );
					if (p2.systemName != cfgPlanet.systemName) {
						isStargate = true;
						break;
					}
				} else {
					var p1 = RepositoryDao<CfgPlanet>.Get( pair.Value.from );
					if (p1.systemName != cfgPlanet.systemName) {
						isStargate = true;
						break;
					}
				}
			}

			// isStargate is only ever set to true here, so a row updated with another planet keeps
			// an earlier true value.
			if (isStargate) {
				planetIcon = "v8_map_stargate1";
			} else {
				planetIcon = string.Format ("v8_map_planet{0}", cfgPlanet.repoId);
			}
		}
	}
}
