/*
 * Builds the ship picker for a fleet editor. It lists the player's troop or battle-cruiser ships
 * with how many of each are still free to place, and pages through them six at a time. In normal
 * mode, SetupInitialFleetCount first fills countsAssignedToPlan from the saved stage.
 * LoadShipsHelper then turns owned plus stage-assigned stacks, minus that tally, into FleetItemVM
 * entries. RemoveItem and AddItem move each item's stack and the tally in opposite directions,
 * while Reset and LastForm rebuild the tally under different flags and reload the current tab.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Model;
using Model.Battle;
using Model.Game;
using Model.Item;
using View;
using UnityEngine.UI;
using System.Linq;

namespace ViewModel
{
	[ViewModel(typeof(PanelFleetChoiceView))]
	public class PanelFleetChoiceVM : BaseVM
	{
		/// <summary>
		/// Page size used by Left and Right; the loaders and arrow flags use the literals 5 and 6
		/// directly, so all of them must change together.
		/// </summary>
		private const int fleetItemCount = 6;

		private FleetItemVM[] _fleetItems;
		/// <summary>
		/// Per ship repoId, how many units the plan has taken out of the store; a displayed stack
		/// is the usable count minus this entry, and absent keys read as zero through
		/// GetValueOrDefault.
		/// </summary>
		private Dictionary<string, int> countsAssignedToPlan = new Dictionary<string, int>();

		public FleetItemVM[] fleetItems { get { return _fleetItems; } private set { SetProperty(ref _fleetItems, value, ()=>fleetItems); } }

		private FleetChoiceTab _tab;
		public FleetChoiceTab tab { get { return _tab; } private set { SetProperty(ref _tab, value, ()=>tab); } }

		/// <summary>
		/// First visible index of the current page; itemIndexTo is the last, inclusive.
		/// </summary>
		private int _itemIndexFrom;
		public int itemIndexFrom { get { return _itemIndexFrom; } private set { SetProperty (ref _itemIndexFrom, value, () => itemIndexFrom); } }

		private int _itemIndexTo;
		public int itemIndexTo { get { return _itemIndexTo; } private set { SetProperty (ref _itemIndexTo, value, () => itemIndexTo); } }

		private bool _leftEnabled;
		public bool leftEnabled { get { return _leftEnabled; } private set { SetProperty (ref _leftEnabled, value, () => leftEnabled); } }

		private bool _rightEnabled;
		public bool rightEnabled { get { return _rightEnabled; } private set { SetProperty (ref _rightEnabled, value, () => rightEnabled); } }

		private FleetType _fleetType;
		public FleetType fleetType { get { return _fleetType; } set { SetProperty(ref _fleetType, value, ()=>fleetType); } }

		private bool _displayTacticLocked;
		public bool displayTacticLocked { get { return _displayTacticLocked; } private set { SetProperty (ref _displayTacticLocked, value, () => displayTacticLocked); } }
			
		private string _lockMessage;
		public string lockMessage { get { return _lockMessage; } private set { SetProperty (ref _lockMessage, value, () => lockMessage); } }

		private Mode _mode;
		public Mode mode { get { return _mode; } private set { SetProperty (ref _mode, value, () => mode); } }

		private bool _tapBtnEnabled;
		public bool tapBtnEnabled { get {return _tapBtnEnabled; } private set { SetProperty (ref _tapBtnEnabled, value, () => tapBtnEnabled); } }

		/// <summary>
		/// Help popup opened by Help, kept so Dispose can close it.
		/// </summary>
		private BaseVM popupvm;
		/// <summary>
		/// True only while LastForm runs, making SetupInitialFleetCount plan from desiredStack
		/// instead of stack.
		/// </summary>
		private bool loadLastForm = false;
		UsrGameAccount acc;
		/// <summary>
		/// Set by Reset and cleared by LastForm; while true, the tally only offsets stage stacks
		/// instead of draining counts.
		/// </summary>
		private bool fleetMapCleared = false;

		/// <summary>
		/// Parameters must be applied before SetupInitialFleetCount reads fleetType and mode, and
		/// the tally must exist before LoadTroops computes displayed stacks; without a bundle, both
		/// enums keep their first values.
		/// </summary>
		public PanelFleetChoiceVM (VMBundle parameterBundle = null) : base (null)
		{
			if (parameterBundle != null) {
				UpdateContent (parameterBundle.Read<Parameters>());
			}

			if(mode == Mode.Normal)
				SetupInitialFleetCount ();

			// The tab button starts disabled and is enabled here only once the account reports its
			// demo battle finished; EnableTab can turn it on later.
			acc = Service.GameAccountService.GetUsrGameAccount ();
			if(acc!= null && acc.DemoBattleFinished())
				tapBtnEnabled = true;
			
			LoadTroops ();
		}

		private void SetupInitialFleetCount()
		{
			// Request count should indicate how many more of a specific ship we can buy
			// countsAssignedToPlan take into account already assigned propjects to preserve current number of ships in the store
			countsAssignedToPlan.Clear ();
			UsrStage fleet = Service.FleetService.GetUsrStage (fleetType.ToString());
			if (fleet != null) {
				// counts starts as each ship's owned stack and is drained slot by slot, so a ship
				// listed in several slots cannot be planned beyond what exists.
				Dictionary<string, int> counts = new Dictionary<string, int> ();
				UsrGameAccount acc = Service.GameAccountService.GetUsrGameAccount ();
				foreach (KeyValuePair<string ,UsrShip> kvp in acc.shipDict) {
					UsrShip s = kvp.Value;
					counts [s.repoId] = s.stack;
				}
				// Add currently assigned ships
				if (fleetType != FleetType.Offense1) {
					// Only slots that also have a stack entry are added, and Offense1 stages are
					// skipped entirely.
					for (int j = 0; j < fleet.usrShipList.Length; j++) {
						if (fleet.stack.Length > j) {
							if (counts.ContainsKey (fleet.usrShipList [j]))
								counts [fleet.usrShipList [j]] += fleet.stack [j];
							else
								counts [fleet.usrShipList [j]] = fleet.stack [j];
						}
					}					
				}
				// Example: owned 10 plus 4 in a non-Offense1 stage gives counts 14; since 14 >= 4,
				// counts drops to 10 and the tally becomes 4. A slot asking for 20 would take the
				// else branch, moving all 14 and zeroing counts.
				for (int j = 0; j < fleet.usrShipList.Length; j++) {
					// After Reset, Offense1 slots are set to zero while other fleets subtract the
					// slot's stack, so the 4-unit slot above leaves -4.
					if (fleetMapCleared) {
						if (fleetType == FleetType.Offense1)
							countsAssignedToPlan [fleet.usrShipList [j]] = 0;
						else if (countsAssignedToPlan.ContainsKey (fleet.usrShipList [j]))
							countsAssignedToPlan [fleet.usrShipList [j]] -= fleet.stack [j];
						else
							countsAssignedToPlan [fleet.usrShipList [j]] = -fleet.stack [j];
					}
					else if (loadLastForm) {
						// Same drain rule as the default path, but measured against the saved
						// desiredStack.
						if (fleet.desiredStack.Length > j && counts [fleet.usrShipList [j]] >= fleet.desiredStack [j]) {
							counts [fleet.usrShipList [j]] -= fleet.desiredStack [j];
							if (countsAssignedToPlan.ContainsKey (fleet.usrShipList [j]))
								countsAssignedToPlan [fleet.usrShipList [j]] += fleet.desiredStack [j];
							else
								countsAssignedToPlan [fleet.usrShipList [j]] = fleet.desiredStack [j];
						} else {
							if (countsAssignedToPlan.ContainsKey (fleet.usrShipList [j]))
								countsAssignedToPlan [fleet.usrShipList [j]] += counts [fleet.usrShipList [j]];
							else
								countsAssignedToPlan [fleet.usrShipList [j]] = counts [fleet.usrShipList [j]];
							counts [fleet.usrShipList [j]] = 0;
						}
					}
					else if (fleet.stack.Length > j && counts [fleet.usrShipList [j]] >= fleet.stack [j]) {
						counts [fleet.usrShipList [j]] -= fleet.stack [j];
						if (countsAssignedToPlan.ContainsKey (fleet.usrShipList [j]))
							countsAssignedToPlan [fleet.usrShipList [j]] += fleet.stack [j];
						else
							countsAssignedToPlan [fleet.usrShipList [j]] = fleet.stack [j];
					} else {
						if (countsAssignedToPlan.ContainsKey (fleet.usrShipList [j]))
							countsAssignedToPlan [fleet.usrShipList [j]] += counts [fleet.usrShipList [j]];
						else
							countsAssignedToPlan [fleet.usrShipList [j]] = counts [fleet.usrShipList [j]];
						counts [fleet.usrShipList [j]] = 0;
					}
				}
			}
		}

		/// <summary>
		/// Null parameters leave every property unchanged; lockMessage is localized text with the
		/// PvP unlock level inserted.
		/// </summary>
		public void UpdateContent(Parameters parameters)
		{
			if(parameters != null)
			{
				// Update model(s)
				fleetType = parameters.fleetType;
				mode = parameters.mode;

				lockMessage = string.Format(Language.Get("Tactics available at Lvl {0}"), Service.GameAccountService.PvpLevelLock);
			}
		}

		/// <summary>
		/// The cleared flag stays set after this call until LastForm resets it.
		/// </summary>
		public void Reset() {
			fleetMapCleared = true;
			SetupInitialFleetCount ();

			if(tab == FleetChoiceTab.Troops)
				LoadShipsHelper (true);
			else
				LoadShipsHelper (false);
		}

		/// <summary>
		/// Stores the chosen tab in PlayerPrefs under "FleetChoice"; the constructor ends here, so
		/// the panel opens on troops.
		/// </summary>
		public void LoadTroops() 
		{
			PlayerPrefs.SetString ("FleetChoice", "Troops");
			tab = FleetChoiceTab.Troops;
			LoadShipsHelper (true);
		}


		/// <summary>
		/// Lists every repository ship with a non-empty dataId at 1000 units, ignoring the tally.
		/// Troops must be exactly Tank, Speeder or Ranger and sort by repoId descending; battle
		/// cruisers match the BC flag and sort ascending.
		/// </summary>
		private void LoadShipHelperForTesting(bool isTroop, List<FleetItemVM> list)
		{
			IEnumerable<KeyValuePair<string,UsrShip>> shipDicts = null;
			if (isTroop) {
				shipDicts = RepositoryDao<UsrShip>.GetAll ().Where (e => e.Value.dataId != string.Empty
					&& (e.Value.classType == CharacterClass.Tank || e.Value.classType == CharacterClass.Speeder || e.Value.classType == CharacterClass.Ranger)).OrderByDescending (e => e.Value.repoId);
			}
			else {
				shipDicts = RepositoryDao<UsrShip>.GetAll ().Where (e => e.Value.dataId != string.Empty
					&& (e.Value.classType & CharacterClass.BC) > 0).OrderBy (e => e.Value.repoId);
			}
			foreach (var kvp in shipDicts) {
				UsrShip ship = kvp.Value;
				FleetItemVM.Parameters param = new FleetItemVM.Parameters () {
					fleetType = fleetType,
					key = string.Empty,
					usrShipId = ship.repoId,
					pos = Vector3.zero,
					side = PanelFleetMapVM.Side.None,
					stack = 1000,
					star = ship.star,
					icon = ship.icon,
					level = ship.level.ToString (),
					mode=(FleetItemVM.Mode)mode
				};
				VMBundle bundle = new VMBundle ();
				bundle.Write<FleetItemVM.Parameters> (param);
				list.Add (new FleetItemVM (bundle));
			}
			itemIndexFrom = 0;
			// With no items, Mathf.Min gives -1, leaving an empty window; with 3 items, the window
			// is 0..2.
			itemIndexTo = Mathf.Min (5, list.Count() - 1);
			fleetItems = list.ToArray ();
			// Both arrows share one rule, more than one page, because Left and Right each wrap
			// around.
			leftEnabled = fleetItems.Count() > 6 ? true : false;
			rightEnabled = fleetItems.Count() > 6 ? true : false;
		}

		/// <summary>
		/// Restricts the list to ships whose dataId is in the demo stage's usrheroList; troops get
		/// 40 units and battle cruisers 1. Troop classes are tested as flags here, unlike the exact
		/// match in the other loaders.
		/// </summary>
		private void LoadShipHelperForDemoBattle(bool isTroop, List<FleetItemVM> list)
		{
			CfgGame game = RepositoryDao<CfgGame>.Get ("1");
			CfgStage cfg = RepositoryDao<CfgStage>.Get (game.demoStageAId);

			IEnumerable<KeyValuePair<string,UsrShip>> shipDicts = null;
			if (isTroop) {
				shipDicts = RepositoryDao<UsrShip>.GetAll ().Where (e => e.Value.dataId != string.Empty && cfg.usrheroList.Contains(e.Value.dataId) &&
					( (e.Value.classType & CharacterClass.Tank) > 0 || (e.Value.classType & CharacterClass.Ranger) > 0 || (e.Value.classType & CharacterClass.Speeder) > 0 ));
			}
			else {
				shipDicts = RepositoryDao<UsrShip>.GetAll ().Where (e => e.Value.dataId != string.Empty && cfg.usrheroList.Contains(e.Value.dataId) && (e.Value.classType & CharacterClass.BC) > 0);
			}
			int STACK = isTroop ? 40 : 1;
			foreach (var kvp in shipDicts) {
				UsrShip ship = kvp.Value;
				FleetItemVM.Parameters param = new FleetItemVM.Parameters () {
					fleetType = fleetType,
					key = string.Empty,
					usrShipId = ship.repoId,
					pos = Vector3.zero,
					side = PanelFleetMapVM.Side.None,
					stack = STACK,
					star = ship.star,
					icon = ship.icon,
					level = ship.level.ToString (),
					mode=(FleetItemVM.Mode)mode
				};
				VMBundle bundle = new VMBundle ();
				bundle.Write<FleetItemVM.Parameters> (param);
				list.Add (new FleetItemVM (bundle));
			}
			itemIndexFrom = 0;
			itemIndexTo = Mathf.Min (5, list.Count() - 1);
			fleetItems = list.ToArray ();
			leftEnabled = fleetItems.Count() > 6 ? true : false;
			rightEnabled = fleetItems.Count() > 6 ? true : false;
		}

		/// <summary>
		/// Testing and demo modes return early, so only normal mode reads the tally.
		/// </summary>
		private void LoadShipsHelper(bool isTroop)
		{
			// Load ships
			List<FleetItemVM> list = new List<FleetItemVM>();
			Dictionary<string, int> usableShipsCount = new Dictionary<string, int> ();			// usableShipsCount records all the usable ships in the checkbox, 
																								// taking into account engima 07.
			if (mode == Mode.Testing) 
			{
				LoadShipHelperForTesting (isTroop, list);
				return;
			}
			if (mode == Mode.DemoBattle)
			{
				LoadShipHelperForDemoBattle (isTroop, list);
				return;
			}

			// Owned stacks, minus Mothership-class ships, plus, for fleets other than Offense1,
			// the units already placed in that fleet's stage.
			UsrGameAccount acc = Service.GameAccountService.GetUsrGameAccount ();

			foreach (var kvp in acc.shipDict) {
				UsrShip usrShip = kvp.Value;
				CfgShip cfgShip = usrShip.cfgShip;
				if (cfgShip.classType == CharacterClass.Mothership) // to avoid including enigma
					continue;
				usableShipsCount [usrShip.repoId] = usrShip.stack;
			}
			if (acc.stageDict.ContainsKey (fleetType.ToString ())) {
				UsrStage fleet = acc.stageDict [fleetType.ToString ()];
				if (fleetType != FleetType.Offense1) 
				{
					for (int i = 0; i < fleet.usrShipList.Length; i++) {
						if (fleet.stack.Length > i) 
						{
							if (usableShipsCount.ContainsKey (fleet.usrShipList [i]))
								usableShipsCount [fleet.usrShipList [i]] += fleet.stack [i];
							else
								usableShipsCount [fleet.usrShipList [i]] = fleet.stack [i];
						}
					}					
				}
			}

			// Battle cruisers sort by cfgThingId; troops replace that with descending star rating
			// from the ship config.
			IOrderedEnumerable<KeyValuePair<string,UsrShip>> sortedShips = acc.shipDict.OrderBy (e => e.Value.cfgThingId);
			if(isTroop) {
				sortedShips = acc.shipDict.OrderByDescending(e=>e.Value.cfgShip.star);
			}
			foreach (var kvp in sortedShips) 
			{
				UsrShip ship = kvp.Value;
				CfgShip cfgShip = ship.cfgShip;
				if (cfgShip.classType == CharacterClass.Mothership) // to avoid including enigma
					continue;
				// See if among the ships to be taken by force in troops or by flag in BCs
				if (isTroop && (cfgShip.classType == CharacterClass.Tank || cfgShip.classType == CharacterClass.Speeder || cfgShip.classType == CharacterClass.Ranger) ||
					(!isTroop && (cfgShip.classType & CharacterClass.BC) > 0) ) 
				{
					string key = kvp.Key;	// This key is the one that represents the ship uniquely including the εnigma and the alien queen
					// Continuing the example, usable 14 minus tally 4 shows 10 free units. The
					// Mode cast converts by numeric value, so the two enums' values must
					// correspond.
					FleetItemVM.Parameters param = new FleetItemVM.Parameters () 
					{
						fleetType = fleetType,
						key = string.Empty,
						usrShipId = ship.repoId,
						pos = Vector3.zero,
						side = PanelFleetMapVM.Side.None,
						stack = 
							usableShipsCount[ship.repoId] - (countsAssignedToPlan.GetValueOrDefault (ship.repoId)),
						star = ship.star,
						icon = ship.icon,
						level = ship.level.ToString (),
						mode = (FleetItemVM.Mode)mode
					};
					VMBundle bundle = new VMBundle ();
					bundle.Write<FleetItemVM.Parameters> (param);
					list.Add (new FleetItemVM (bundle));
				}
			}

			// Every load resets the view to the first page.
			itemIndexFrom = 0;
			itemIndexTo = Mathf.Min (5, list.Count() - 1);
			fleetItems = list.ToArray ();
			leftEnabled = fleetItems.Count() > 6 ? true : false;
			rightEnabled = fleetItems.Count() > 6 ? true : false;
		}

		/// <summary>
		/// Same as LoadTroops, for battle cruisers.
		/// </summary>
		public void LoadBCs()
		{
			PlayerPrefs.SetString ("FleetChoice", "BCs");
			tab = FleetChoiceTab.BCs;
			LoadShipsHelper (false);
		}

		/// <summary>
		/// Returns the stack of the first matching item; a ship absent from the current tab reports
		/// 0.
		/// </summary>
		public int GetItemRemainingCount(string usrHeroId)
		{
			// Search for item in store
			foreach (FleetItemVM item in fleetItems) {
				if (item.usrShipId == usrHeroId) {
					return item.stack;
				}
			}
			return 0;
		}

		/// <summary>
		/// Units leave the store: the item's stack falls and the tally rises by the same amount,
		/// keeping their sum constant; nothing changes when no item matches.
		/// </summary>
		public void RemoveItem(FleetItemVM.Parameters _itemParam) 
		{
			//search for correct item in member list
			for (int i = 0; i != fleetItems.Length; ++i) 
			{
				if (fleetItems [i].usrShipId == _itemParam.usrShipId) 
				{
					fleetItems[i].AddStack(-_itemParam.stack);
					countsAssignedToPlan [_itemParam.usrShipId] = countsAssignedToPlan.GetValueOrDefault (_itemParam.usrShipId) + _itemParam.stack;
					break;
				}
			}
		}

		/// <summary>
		/// Reverse of RemoveItem, except that the tally is lowered even when no item in the current
		/// tab matches.
		/// </summary>
		public void AddItem(FleetItemVM.Parameters _itemParam) 
		{
			for (int i = 0; i != fleetItems.Length; ++i) 
			{
				if (fleetItems [i].usrShipId == _itemParam.usrShipId) 
				{
					fleetItems[i].AddStack(_itemParam.stack);
					break;
				}
			}
			countsAssignedToPlan [_itemParam.usrShipId] = countsAssignedToPlan.GetValueOrDefault (_itemParam.usrShipId) - _itemParam.stack;
		}

		/// <summary>
		/// Steps back one page, wrapping from the first page to the last. With 14 items at 0, 14 %
		/// 6 = 2, so from becomes 12 and to clamps to 13; with 12 items, it becomes 6.
		/// </summary>
		public void Left() 
		{
			if (itemIndexFrom - fleetItemCount >= 0) 
			{
				itemIndexFrom = Mathf.Clamp (itemIndexFrom - fleetItemCount, 0, fleetItems.Count () - 1);
			}
			else if(fleetItems.Count() % fleetItemCount > 0) {
				itemIndexFrom = fleetItems.Count () - (fleetItems.Count () % fleetItemCount);
			}
			else {
				itemIndexFrom = fleetItems.Count() - fleetItemCount;
			}
			itemIndexTo = Mathf.Clamp (itemIndexFrom + fleetItemCount - 1, 0, fleetItems.Count() - 1);
			leftEnabled = fleetItems.Count() > 6 ? true : false;
			rightEnabled = fleetItems.Count() > 6 ? true : false;

			// The array is unchanged, so a change for fleetItems is raised explicitly after the
			// index updates.
			OnPropertyChanged (() => fleetItems);
		}

		/// <summary>
		/// Advances one page, wrapping to 0 when the next start would pass the end: with 14 items
		/// at 12, 18 is not below 14, so it returns to 0.
		/// </summary>
		public void Right() 
		{
			if (itemIndexFrom + fleetItemCount < fleetItems.Count()) 
			{
				itemIndexFrom = Mathf.Clamp (itemIndexFrom + fleetItemCount, 0, fleetItems.Count () - 1);
			}
			else {
				itemIndexFrom = 0;
			}
			itemIndexTo = Mathf.Clamp (itemIndexFrom + fleetItemCount - 1, 0, fleetItems.Count() - 1);
			leftEnabled = fleetItems.Count() > 6 ? true : false;
			rightEnabled = fleetItems.Count() > 6 ? true : false;

			OnPropertyChanged (() => fleetItems);
		}

		/// <summary>
		/// The bundle carries the Parameters that the constructor reads back.
		/// </summary>
		public static PanelFleetChoiceVM Create (FleetType fleetType, Mode kMode)
		{
			VMBundle bundle = new VMBundle();
			Parameters vmParams = new Parameters();
			vmParams.fleetType = fleetType;
			vmParams.mode = kMode;
			bundle.Write<Parameters>(vmParams);
			return (BaseVM.CreateViewModel<PanelFleetChoiceVM>(bundle));
		}

		/// <summary>
		/// Closes any help popup still open before base cleanup.
		/// </summary>
		public override void Dispose ()
		{
			if (popupvm != null)
				popupvm.Close ();
			base.Dispose ();
		}

		/// <summary>
		/// Opens tactic help only once PvP is unlocked; otherwise sets displayTacticLocked, which
		/// stays set until CloseTacticLock.
		/// </summary>
		public void Help() 
		{
			if (Service.GameAccountService.IsPvpUnlocked) 
				popupvm = PanelTacticHelpVM.Create ();
			else
				displayTacticLocked = true;
		}

		public void CloseTacticLock() 
		{
			displayTacticLocked = false;
		}

		/// <summary>
		/// Rebuilds the tally from the saved desired stacks and also undoes an earlier Reset.
		/// loadLastForm is cleared after the reload, since only SetupInitialFleetCount reads it.
		/// </summary>
		public void LastForm() 
		{
			loadLastForm = true;
			fleetMapCleared = false;
			SetupInitialFleetCount ();

			if(tab == FleetChoiceTab.Troops)
				LoadShipsHelper (true);
			else
				LoadShipsHelper (false);
			loadLastForm = false;
		}

		public void EnableTab()
		{
			tapBtnEnabled = true;
		}

		/// <summary>
		/// Payload that Create writes into the VMBundle.
		/// </summary>
		public class Parameters
		{
			public FleetType fleetType;
			public Mode mode;
		}

		public enum FleetChoiceTab
		{
			Troops,
			BCs
		}

		/// <summary>
		/// Normal uses account data and the tally, Testing lists all repository ships with large
		/// stacks, and DemoBattle lists the demo stage's ships with fixed stacks.
		/// </summary>
		public enum Mode {
			Normal,
			Testing,
			DemoBattle
		}
	}
}
