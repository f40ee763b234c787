/*
 * Fills an upgrade hint row for one owned crew member with its icon, star sprite, level, medal
 * count and land troops sent to battle, each count shown as a pair joined by an arrow.
 * UpdateContent reads the account, the crew's config by cfgCrewId and the owned crew from the
 * account's equipmentDict. It also reads the shard balance from consumableDict, and both lookups
 * use direct indexing with no fallback. Parameters carry only the crew id and the shard cost.
 */
using UnityEngine;
using System.Collections.Generic;
using Model;
using Model.Item;
using Service;
using View;

namespace ViewModel
{
	/// <summary>
	/// CrewUpdateEntry data structure is described in this class. 
	/// </summary>
	[ViewModel(typeof(CrewUpdateEntryView))]
    public class CrewUpdateEntryVM : BaseVM
    {

		string _troopToBattle = "troopToBattle";
		string _bsToBattle = string.Empty;
		/// <summary>
		/// Placeholder strings show until UpdateContent runs.
		/// </summary>
		string _medalCount = "shardCount";
		string _level = "level";
		string _icon = "icon";
		string _star = "star";

		int _shardCount;
		string _cfgCrewId = string.Empty;

		/// <summary>
		/// Initializes a new instance of the <see cref="CrewUpdateEntryVM"/> class.
		/// </summary>
		/// <param name="parameterBundle">Belongs to parent.</param>
		public CrewUpdateEntryVM(VMBundle parameterBundle=null) : base(null){
	
			if (parameterBundle != null) {
				UpdateContent(parameterBundle.Read<Parameters>());
			}
	
		}

		public string troopToBattle {
			get {
				return _troopToBattle;
			}
			set {
				SetProperty(ref _troopToBattle, value, ()=>troopToBattle);
			}
		}

		public string bsToBattle {
			get {
				return _bsToBattle;
			}
			set {
				SetProperty(ref _bsToBattle, value, ()=>bsToBattle);
			}
		}
		
		public string medalCount {
			get {
				return _medalCount;
			}
			set {
				SetProperty(ref _medalCount, value, ()=>medalCount);
			}
		}
		
		public string level {
			get {
				return _level;
			}
			set {
				SetProperty(ref _level, value, ()=>level);
			}
		}
		
		public string icon {
			get {
				return _icon;
			}
			set {
				SetProperty(ref _icon, value, ()=>icon);
			}
		}

		public string star {
			get {
				return _star;
			}
			set {
				SetProperty(ref _star, value, ()=>star);
			}
		}
		
		public string cfgCrewId {
			get {
				return _cfgCrewId;
			}
			set {
				SetProperty(ref _cfgCrewId, value, ()=>cfgCrewId);
			}
		}
		
		public int shardCount {
			get {
				return _shardCount;
			}
			set {
				SetProperty(ref _shardCount, value, ()=>shardCount);
			}
		}
		
		/// <summary>
		/// Creates the view model.
		/// </summary>
		/// <returns>The create.</returns>
		public static CrewUpdateEntryVM Create() {
			
			var parameterBundle = new VMBundle();
			var parameters = new Parameters();
			parameterBundle.Write(parameters);

			return CreateViewModel<CrewUpdateEntryVM>(parameterBundle);
		}
		
		/// <summary>
		/// Updates the content.
		/// </summary>
		/// <param name="parameters">Parameters.</param>
		public void UpdateContent(Parameters parameters) {

			// The account is fetched on every update, so the row reflects its state at that
			// moment.
			var acc = GameAccountService.GetUsrGameAccount();
			shardCount = parameters.shardCount;

			cfgCrewId = parameters.cfgCrewId;
			var cfgCrew = RepositoryDao<CfgEquipment>.Get(cfgCrewId);
			var usrCrew = acc.equipmentDict[cfgCrewId];

			var medalCountBefore = acc.consumableDict[cfgCrew.shardId];
			// These are the medals left after paying the shard cost, so 30 held with a cost of 10
			// gives 20. This value also feeds the troop estimate below as its medal count.
			var medalCountAfter = medalCountBefore - shardCount;

			icon = cfgCrew.icon;
			// ItemService turns the owned star count into a sprite name.
			star = ItemService.GetStarSprite(usrCrew.star);
			level = usrCrew.level.ToString();

			// The remaining count fills the first slot and the current count the second, in green,
			// so 30 held with a cost of 10 reads "Medals: 20 → 30". The troop line follows the
			// same pattern: a CrewService count for the current star, level, leftover medals and
			// LandToBattleMult (default 1), then the owned crew's MaxLandTroopToBattle in green.
			medalCount = string.Format("{0}: {1} → [00ff00]{2}[-]",
				Language.Get("Medals"),
				medalCountBefore - shardCount,
				medalCountBefore
			);

			/// Troop to battle.
			troopToBattle = string.Format("{0}: {1} → [00ff00]{2}[-]",
				Language.Get("AttributeName203"),
				CrewService.LandTroopToBattle(cfgCrewId, usrCrew.star, usrCrew.level, medalCountAfter, usrCrew.vals.GetValueOrDefault(VarType.LandToBattleMult,1)),
				usrCrew.MaxLandTroopToBattle()
			);

		}

		/// <summary>
		/// Parameters for VM.
		/// </summary>
		public class Parameters {
		
			public int shardCount; // required medal count for update hint
			public string cfgCrewId; // id of crew

		}


	} // class CrewUpdateEntryVM


} // namespace ViewModel
