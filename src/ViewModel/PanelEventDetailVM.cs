using System.Linq;
using Model;
using Model.Atlas;
using Model.Game;
using Service;
using View;

namespace ViewModel {
	/// <summary>
	/// The details of a running event
	/// </summary>
	[ViewModelAttribute(typeof(PanelEventDetailView))]
	public class PanelEventDetailVM : MainTopPopupVM {
		//Fields
		private UsrSchedule _usrSchedule;
		private string _period = "period";
		private string _content = "content";
		private string _title = "title";
		private string _subTitle = "subTitle";
		private string _banner = string.Empty;
		private string _shardDesc = string.Empty;
		private string _shardIcon = string.Empty;
		private string planetId = string.Empty;

		//Constructors
		public PanelEventDetailVM(VMBundle parameterBundle = null) : base() {
			if (parameterBundle != null) {
				UpdateContent(parameterBundle.Read<Parameters>());
			}
		}
		
		//Properties
		/// <summary>
		/// The period of when this event is active
		/// </summary>
		public string period {
			get {
				return _period;
			}
			set {
				SetProperty(ref _period, value, () => period);
			}
		}
		
		/// <summary>
		/// Some flavor text about the event
		/// </summary>
		public string content {
			get {
				return _content;
			}
			set {
				SetProperty(ref _content, value, () => content);
			}
		}
		
		/// <summary>
		/// The title text
		/// </summary>
		public string title {
			get {
				return _title;
			}
			set {
				SetProperty(ref _title, value, () => title);
			}
		}
		
		/// <summary>
		/// The subtitle text
		/// </summary>
		public string subTitle {
			get {
				return _subTitle;
			}
			set {
				SetProperty(ref _subTitle, value, () => subTitle);
			}
		}

		/// <summary>
		/// The path of the banner image of this event
		/// </summary>
		public string banner {
			get {
				return _banner;
			}
			set {
				SetProperty(ref _banner, value, () => banner);
			}
		}
		
		/// <summary>
		/// Ongoing event
		/// </summary>
		public UsrSchedule usrSchedule {
			get {
				return _usrSchedule;
			}
			set {
				SetProperty(ref _usrSchedule, value, () => usrSchedule);
			}
		}
		
		/// <summary>
		/// Description to go with the event-specific shard the player gets during the event
		/// </summary>
		public string shardDesc {
			get {
				return _shardDesc;
			}
			set {
				SetProperty(ref _shardDesc, value, () => shardDesc);
			}
		}
		
		/// <summary>
		/// The event-specific shard the player gets during the event
		/// </summary>
		public string shardIcon {
			get {
				return _shardIcon;
			}
			set {
				SetProperty(ref _shardIcon, value, () => shardIcon);
			}
		}
		
		//Methods
		/// <summary>
		/// Opens up the event details for a certain event
		/// </summary>
		/// <param name="us">Some event</param>
		public static PanelEventDetailVM Create(UsrSchedule us) {
			var bundle = new VMBundle();
			var parameters = new Parameters {
				usrSchedule = us
			};
			bundle.Write(parameters);
			return CreateViewModel<PanelEventDetailVM>(bundle);
		}

		public void UpdateContent(Parameters parameters) {
			usrSchedule = parameters.usrSchedule;


			// usrSchedule must not be null, and its schedule config must exist; neither is
			// checked.
			CfgSchedule cs = RepositoryDao<CfgSchedule>.Get(usrSchedule.cfgScheduleId);
			
			title = cs.name;
			subTitle = cs.subTitle;
			// Both times are converted to local time and use month/day/two-digit year with a
			// 24-hour hour that has no leading zero.
			period = string.Format("{0} : {1} - {2}", 
			    Language.Get("Event Duration"),
			    usrSchedule.rankStartAt.ToLocalTime().ToString("MM/dd/yy H:mm"),
			    usrSchedule.rankEndAt.ToLocalTime().ToString("MM/dd/yy H:mm"));
			banner = "03_Textures/Props/" + cs.banner;

			// ************
			// Build planets content
			// ************
			
			string planetsList = string.Empty;
			// This loop variable hides the planetId field, so building the text never changes the
			// planet Rank uses.
			foreach (string planetId in cs.planetIds) {
				CfgPlanet cp = MapService.GetCfgPlanet(planetId);
				// Builds a comma-separated list with each name in green tags, e.g. planets A and B
				// give "[00ff00]A[-], [00ff00]B[-]".
				if (planetsList == string.Empty) {
					planetsList = string.Format("[00ff00]{0}[-]", Language.Get(cp.name));
				} else {
					planetsList = string.Format("{0}, [00ff00]{1}[-]", planetsList, Language.Get(cp.name) );
				}
			}
			content = string.Format("{0} {1}.\n\n", Language.Get("event detail planets"), planetsList );
			
			// ************
			// Build event desc
			// ************
			
			content += string.Format(Language.Get("event detail desc 1"), cs.subTitle);
			foreach (string planetId in cs.planetIds) {
				CfgPlanet cp = MapService.GetCfgPlanet(planetId);
				content += " \n\n\n" + string.Format(Language.Get("event detail desc 2"), Language.Get(cp.systemName), Language.Get(cp.name));
				for (int i=0; i < cp.cfgRewardValIds.Length; i++) {
					// Text keys "event detail desc 1" and "2" are used above, so reward i uses key
					// i + 3; a planet with three rewards needs keys 3, 4 and 5.
					int index = i + 3;
					// The difference is divided by 60 before formatting, e.g. a difference of 3600
					// is passed as 60. The same duration is repeated for every reward.
					content += " \n\n" + string.Format(Language.Get("event detail desc "+index), Helpers.FormatTime((cs.buffExpiredAt-cs.rankEndAt)/60));
					CfgRewardVal crv = RepositoryDao<CfgRewardVal>.Get(cp.cfgRewardValIds[i]);
					foreach (var pair in crv.vals) {
						content += "\n" + string.Format("- {0} {1}", FarmService.GetAttributeName(pair.Key), FarmService.FormatAttributeColored(pair.Key, pair.Value));
					}
				}
			}
			
			// ************
			// Create the event-specific shard
			// ************
			
			if (cs.materials.Length > 0) {
				Model.Item.CfgThing thing = RepositoryDao<Model.Item.CfgThing>.Get(cs.materials.First());
				if (thing != null) {
					shardIcon = thing.icon;
					shardDesc = string.Format(Language.Get("Obtain [00ff00]{0}[-] in event missions within a limited period of time."), Language.Get(thing.name));
				}
			} else {
				shardIcon = string.Empty;
				shardDesc = string.Empty;
			}
		}
	
		/// <summary>
		/// Fetches the latest event leaderboard
		/// </summary>
		public void Rank() {
			CfgSchedule cs = RepositoryDao<CfgSchedule>.Get(usrSchedule.cfgScheduleId);
			// The leaderboard is fetched only for the first planet. It is kept in a field so the
			// callback opens the same planet. This fails if the schedule has no planets.
			planetId = cs.planetIds.First();
			MapService.Leaderboard(planetId, LeaderboardCallback);
		}

		/// <summary>
		/// Callback after event leaderboard is fetched
		/// </summary>
		private void LeaderboardCallback(bool status) {
			if (status) {
				PanelLeaderboardVM.Create(planetId, true);
			} else {
				// On failure the message shows MapService's current status text.
				MessageVM.CreateMessage("Error",
					MapService.instance.status,
					"OK", null);
			}
		}

		public class Parameters {
			public UsrSchedule usrSchedule;
		}
	}
}
