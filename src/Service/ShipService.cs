/*
 * Wraps the ship-related server actions and answers local queries about the current player's ships
 * and ship configs. Each action method puts string form fields in a dictionary and sends them to a
 * "ship/..." endpoint through Connector.Instance.RequestNeedToken, passing a wrapper lambda in
 * place of the caller's callback. When the reply comes in, the wrapper sets the shared static
 * status to the localized "OK" or the connector's error. On success it may then show short
 * notices, play sounds, schedule or cancel notifications and log analytics, and it calls the
 * caller's callback in every case. The query methods read the account from GameAccountService and
 * the config and ship records from RepositoryDao, so their results reflect the account as it
 * stands when they are called.
 */
using UnityEngine;
using System;
using Model;
using Model.Game;
using Model.Battle;
using Model.Item;
using Model.Farm;
using View;
using Newtonsoft.Json;

using System.Linq;
using System.Collections.Generic;


namespace Service {
	public static class ShipService {
		/// <summary>
		/// Backing field for status, shared by every request in this class and overwritten by
		/// whichever reply arrives last.
		/// </summary>
		private static string _status = null;
		/// <summary>
		/// Result text of the most recent ship request: "OK", the connector's error, or, for
		/// Transform, its own progress text.
		/// </summary>
		public static string status {
			get { return _status; }
			private set { _status = value; }
		}
		
		/// <summary>
		/// Starts production of count ships of cfgShipId at one building position; instant goes out
		/// as "1" or "0". The caller's callback runs after the success-only notice and analytics
		/// steps.
		/// </summary>
		public static void Produce (string positionId, string cfgShipId, int count, bool instant, Action <bool> callback) {
			Action<bool> func = (b) => {
				status = b? Language.Get("OK"): Connector.Instance.error;
				if (b) {
					// Reads the building as it stands when the reply arrives: a finished building
					// gets a "crafted" notice and one still producing gets a scheduled
					// notification.
					UpdateNoticeOnShipCrafted(positionId);

					AnalyticsService.LogEventBuildShipStart(cfgShipId, count, instant);
				}
				callback(b);
			};
			
			Dictionary <string, string> data = new Dictionary<string, string>();
			data.Add("positionId", positionId);
			data.Add("cfgShipId", cfgShipId);
			data.Add("count", count.ToString());
			data.Add("instant", instant? "1": "0");
			
			// The last argument is fixed to true here, while FinishProduction forwards the
			// caller's blocking flag.
			Connector.Instance.RequestNeedToken("ship/produce", data, func, false, true);
		}

		/// <summary>
		/// positionIds is a comma-separated list such as "p1,p2". It is sent as one field and split
		/// locally for notices and analytics.
		/// </summary>
		public static void FinishProduction (string positionIds, string cfgConsumableId, int stack, bool byGem, Action <bool> callback, bool blocking = false) {
			Action<bool> func = (b) => {
				status = b? Language.Get("OK"): Connector.Instance.error;
				if (b) {
					UpdateNoticeOnShipCrafted(positionIds);

					Dictionary <string, UsrBuilding> usrBuildings = GameAccountService.GetUsrBuildings();
					string[] splittedPositionIds = positionIds.Split(',');
					for(int i = 0; i < splittedPositionIds.Length; ++i) {
						string positionId = splittedPositionIds[i];
						// Expects every listed position to be in the building dictionary, because
						// the indexer throws on a missing key, unlike the ContainsKey check in
						// UpdateNoticeOnShipCrafted.
						UsrBuilding usrBuilding = usrBuildings[positionId];
						AnalyticsService.LogEventBuildShipComplete(usrBuilding, cfgConsumableId, stack, byGem);
					}
				}
				callback(b);
			};
			
			Dictionary <string, string> data = new Dictionary<string, string>();
			data.Add("positionIds", positionIds);
			data.Add("cfgConsumableId", cfgConsumableId);
			data.Add("stack", stack.ToString());
			data.Add("byGem", byGem? "1": "0");
			
			Connector.Instance.RequestNeedToken("ship/finish_production", data, func, false, blocking);
		}

		/// <summary>
		/// For each comma-separated position found in the account's building dictionary, chooses by
		/// production state. Locked without cancelProd means production finished, Upgrading means
		/// production is running, and Locked with cancelProd means it was cancelled. Positions that
		/// are not in the dictionary are skipped.
		/// </summary>
		private static void UpdateNoticeOnShipCrafted(string positionIds) {
			UsrGameAccount acc = GameAccountService.GetUsrGameAccount();
			string [] ids = positionIds.Split(',');
			foreach (string positionId in ids) {
				if (acc.buildingDict.ContainsKey(positionId)) {
					UsrBuilding building = acc.buildingDict[positionId];
					if (building.prodStatus == Model.BuildingStatus.Locked && ! building.cancelProd) {
						// Runs for every finished building before the yard-type check, so non-yard
						// buildings also reach it.
						acc.DisplayShortNotice(string.Empty);
						switch (building.thingType) {
						case ThingType.CvYard:
						case ThingType.DsYard:
						case ThingType.FgYard:
						case ThingType.BsYard:
						case ThingType.CvLandYard:
						case ThingType.DsLandYard:
						case ThingType.FgLandYard:
							ViewModel.AppVM.PlaySfx("sfx base upgrade finish");
							CfgShip ship = Model.RepositoryDao<CfgShip>.Get(building.prodCfgId);
							// The format key is localized before formatting: a yard with
							// prodChosen 5 yields "<ship name> x 5 crafted.".
							acc.DisplayShortNotice(string.Format(Language.Get("{0} x {1} crafted."), Language.Get(ship.character.name), building.prodChosen));
							break;
						}
					} else if (building.prodStatus == BuildingStatus.Upgrading) {
						// The loop sound plays for every Upgrading building, even when its
						// thingType matches none of the cases below.
						ViewModel.AppVM.PlaySfx("sfx base upgrade loop");
						// Each yard maps to a notification type: Cv to Tank, Ds to Speeder, Fg to
						// Ranger, Bs to Bs, plus the three land variants.
						switch (building.thingType) {
						case ThingType.BsYard:
							NotificationService.ScheduleShipProductionNotification(NotificationService.NotifyType.ShipBuildingBs, positionId);
							break;
						case ThingType.CvYard:
							NotificationService.ScheduleShipProductionNotification(NotificationService.NotifyType.ShipBuildingTank, positionId);
							break;
						case ThingType.DsYard:
							NotificationService.ScheduleShipProductionNotification(NotificationService.NotifyType.ShipBuildingSpeeder, positionId);
							break;
						case ThingType.FgYard:
							NotificationService.ScheduleShipProductionNotification(NotificationService.NotifyType.ShipBuildingRanger, positionId);
							break;
						case ThingType.CvLandYard:
							NotificationService.ScheduleShipProductionNotification(NotificationService.NotifyType.ShipBuildingLandTank, positionId);
							break;
						case ThingType.DsLandYard:
							NotificationService.ScheduleShipProductionNotification(NotificationService.NotifyType.ShipBuildingLandSpeeder, positionId);
							break;
						case ThingType.FgLandYard:
							NotificationService.ScheduleShipProductionNotification(NotificationService.NotifyType.ShipBuildingLandRanger, positionId);
							break;
						}
					} else if (building.prodStatus == BuildingStatus.Locked) {
						// Only reachable when cancelProd is true, since the first branch takes
						// every Locked building without it.
						NotificationService.CancelNotification(building.thingType);
					}
				}
			}
		}
		
		/// <summary>
		/// On success, names the cancelled ship from the building's prodCfgId, so that building
		/// must still be in buildingDict when the reply arrives.
		/// </summary>
		public static void CancelProduction (string positionId, Action <bool> callback, bool blocking = false) {
			Action<bool> func = (b) => {
				status = b? Language.Get("OK"): Connector.Instance.error;
				if (b) {
					UsrGameAccount acc = GameAccountService.GetUsrGameAccount();
					UsrBuilding usrBuilding = acc.buildingDict[positionId];
					CfgShip cfgShip = Model.RepositoryDao<CfgShip>.Get(usrBuilding.prodCfgId);

					// This notice uses cfgShip.name, while the other notices in this class use
					// character.name.
					acc.DisplayShortNotice(string.Format(Language.Get("Constructing of {0} cancelled."), Language.Get(cfgShip.name)));

					NotificationService.CancelNotification(usrBuilding.thingType);
				}
				callback(b);
			};
			
			Dictionary <string, string> data = new Dictionary<string, string>();
			data.Add("positionId", positionId);
			
			Connector.Instance.RequestNeedToken("ship/cancel_production", data, func, false, blocking);
		}

		/// <summary>
		/// Maps Upgrading to "Constructing" and Demolishing to "Salvaging", and returns an empty
		/// string for any other state. The words are returned without localization.
		/// </summary>
		public static string GetProgressVerb(UsrBuilding usrBuilding) {
			if (usrBuilding.prodStatus == Model.BuildingStatus.Upgrading) {
				return "Constructing";
			}
			if (usrBuilding.prodStatus == Model.BuildingStatus.Demolishing) {
				return "Salvaging";
			}
			return string.Empty;
		}		

		
		public static CfgShip GetCfgShip (string cfgThingId) {
			return RepositoryDao<CfgShip>.Get(cfgThingId);
		}
		
		/// <summary>
		/// Returns configured ships whose class flags include the Battleship bit. Ships the player
		/// owns (repoId present in shipDict) come first and unowned ones follow, each group sorted
		/// by grade and then dataId. For example, owned grades 3 and 1 plus unowned grade 2 give
		/// the order 1, 3, 2.
		/// </summary>
		public static List <CfgShip> GetAllCfgBattleship () {
			UsrGameAccount acc = GameAccountService.GetUsrGameAccount();
			// Owned group. The repository is scanned twice, once per group.
			List <CfgShip> lst = Enumerable.ToList(Enumerable.ThenBy(Enumerable.OrderBy(Enumerable.Where(RepositoryDao<CfgShip>.GetAll().Values, e => (e.classType & CharacterClass.Battleship) > 0 && acc.shipDict.ContainsKey(e.repoId)), 
				e => e.grade), e => e.dataId));
			
			List <CfgShip> lst1 = Enumerable.ToList(Enumerable.ThenBy(Enumerable.OrderBy(Enumerable.Where(RepositoryDao<CfgShip>.GetAll().Values, e => (e.classType & CharacterClass.Battleship) > 0 && ! acc.shipDict.ContainsKey(e.repoId)), 
				e => e.grade), e => e.dataId));
			
			lst.AddRange(lst1);
			return lst;
		}		

		
		/// <summary>
		/// Filters on exact equality with classType rather than a bit test, so a combined flag
		/// value only matches ships with that exact combination.
		/// </summary>
		public static List <CfgShip> GetAllCfgBattleship (CharacterClass classType) {
			UsrGameAccount acc = GameAccountService.GetUsrGameAccount();
			List <CfgShip> lst = Enumerable.ToList(Enumerable.ThenBy(Enumerable.OrderBy(Enumerable.Where(RepositoryDao<CfgShip>.GetAll().Values, e => e.classType == classType && acc.shipDict.ContainsKey(e.repoId)), 
				e => e.grade), e => e.dataId));
			
			List <CfgShip> lst1 = Enumerable.ToList(Enumerable.ThenBy(Enumerable.OrderBy(Enumerable.Where(RepositoryDao<CfgShip>.GetAll().Values, e => e.classType == classType && ! acc.shipDict.ContainsKey(e.repoId)), 
				e => e.grade), e => e.dataId));
			
			lst.AddRange(lst1);
			return lst;
		}		
		
		/// <summary>
		/// The grade bound is inclusive: grade 3 keeps grades 3 and up, still with owned ships
		/// before unowned ones.
		/// </summary>
		public static List <CfgShip> GetAllCfgBattleship (int grade) {
			UsrGameAccount acc = GameAccountService.GetUsrGameAccount();
			List <CfgShip> lst = Enumerable.ToList(Enumerable.ThenBy(Enumerable.OrderBy(Enumerable.Where(RepositoryDao<CfgShip>.GetAll().Values, e => (e.classType & CharacterClass.Battleship) > 0 && e.grade >= grade && acc.shipDict.ContainsKey(e.repoId)), 
				e => e.grade), e => e.dataId));
			
			List <CfgShip> lst1 = Enumerable.ToList(Enumerable.ThenBy(Enumerable.OrderBy(Enumerable.Where(RepositoryDao<CfgShip>.GetAll().Values, e => (e.classType & CharacterClass.Battleship) > 0 && e.grade >= grade && ! acc.shipDict.ContainsKey(e.repoId)), 
				e => e.grade), e => e.dataId));
			
			lst.AddRange(lst1);
			return lst;
		}
		
		
		/// <summary>
		/// Scans every UsrShip in the repository and keeps those whose account id matches the
		/// current account. The order follows the repository's enumeration.
		/// </summary>
		public static List <UsrShip> GetAllUsrships () {			
			UsrGameAccount acc = GameAccountService.GetUsrGameAccount();
			return Enumerable.ToList(Enumerable.Where(RepositoryDao<UsrShip>.GetAll().Values, e => e.usrGameAccountId == acc.repoId));
		}
		
		
		/// <summary>
		/// Troops are ships without the Battleship bit. With GetAllBattleships, this splits the
		/// player's ships into two disjoint lists.
		/// </summary>
		public static List <UsrShip> GetAllTroops () {			
			UsrGameAccount acc = GameAccountService.GetUsrGameAccount();
			return Enumerable.ToList(Enumerable.Where(RepositoryDao<UsrShip>.GetAll().Values, e => e.usrGameAccountId == acc.repoId && (e.classType & CharacterClass.Battleship) == 0));
		}
		
		public static List <UsrShip> GetAllBattleships () {			
			UsrGameAccount acc = GameAccountService.GetUsrGameAccount();
			return Enumerable.ToList(Enumerable.Where(RepositoryDao<UsrShip>.GetAll().Values, e => e.usrGameAccountId == acc.repoId && (e.classType & CharacterClass.Battleship) != 0));
		}	


		/// <summary>
		/// shipDict is keyed by config id. Returns null both when there is no account and when the
		/// ship is not owned.
		/// </summary>
		public static UsrShip GetUsrShip (string cfgThingId) {
			UsrGameAccount acc = GameAccountService.GetUsrGameAccount();
			if (acc == null) {
				return null;
			}
			
			if (acc.shipDict.ContainsKey(cfgThingId)) {
				return acc.shipDict[cfgThingId];
			}
			return null;
		}
		
		public static UsrShip GetUsrShipById (string usrShipId) {
			return RepositoryDao<UsrShip>.Get(usrShipId);
		}
		
		/// <summary>
		/// Returns the stack of the owned ship, or 0 when it is not in shipDict. There is no null
		/// check on the account here.
		/// </summary>
		public static int GetUsrShipBult (string cfgShipId) {
			UsrGameAccount acc = GameAccountService.GetUsrGameAccount();
			if (! acc.shipDict.ContainsKey(cfgShipId)) {
				return 0;
			}
			
			int c = acc.shipDict[cfgShipId].stack;
			return c;
		}
		
		/// <summary>
		/// Sums, over all stages, the stack entries whose index matches cfgShipId in that stage's
		/// parallel cfgShipList. For example, stage A [s1,s2] with stack [3,4] and stage B [s1]
		/// with stack [2] give 5 for s1.
		/// </summary>
		public static int GetUsrShipInOperation (string cfgShipId) {
			UsrGameAccount acc = GameAccountService.GetUsrGameAccount();
			int ret = 0;
			foreach (KeyValuePair <string, UsrStage> kv in acc.stageDict) {
				UsrStage stage = kv.Value;
				for (int i = 0; i < stage.cfgShipList.Length; i++) {
					if (stage.cfgShipList[i] == cfgShipId) {
						ret += stage.stack[i];
					}
				}
			}
			
			return ret;
		}
		
		/// <summary>
		/// Counts any damage, including ships already under repair, whereas GetUsrShipsToRepair
		/// subtracts the repairing amount.
		/// </summary>
		public static bool HasShipToRepair () {
			UsrGameAccount acc = GameAccountService.GetUsrGameAccount();
			foreach (KeyValuePair <string, UsrShip> x in acc.shipDict) {
				if (x.Value.damaged > 0) {
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Returns null when there is no account and an empty list when nothing needs repair.
		/// Damaged 4 with repairing 4 is left out, while damaged 4 with repairing 1 is included.
		/// </summary>
		public static List <UsrShip> GetUsrShipsToRepair () {	
			List <UsrShip> ret = new List<UsrShip>();
			UsrGameAccount acc = GameAccountService.GetUsrGameAccount();
			if (acc == null) {
				return null;
			}
			foreach (KeyValuePair <string, UsrShip> x in acc.shipDict) {
				if (x.Value.damaged - x.Value.repairing > 0) {
					ret.Add(x.Value);
				}
			}
			return ret;
		}
		
		/// <summary>
		/// Returns the first id in researchInProgress that is an owned ship, skipping ids not found
		/// in shipDict, or null if none matches.
		/// </summary>
		public static UsrShip GetUsrShipUpgradingInProgress () {	
			UsrGameAccount acc = GameAccountService.GetUsrGameAccount();
			foreach (string cfgShipId in acc.researchInProgress) {
				if (acc.shipDict.ContainsKey(cfgShipId)) {
					return acc.shipDict[cfgShipId];
				}
			}
			return null;
		}
		
		
		/// <summary>
		/// On success, a ship whose status is Locked gets an "unlocked" notice when its star is 1
		/// and a star-count notice otherwise. Analytics is logged whatever the status.
		/// </summary>
		public static void StarUp (string _cfgThingId, int currentStar, Action <bool> callback) {
			Action<bool> func = (b) => {
				status = b? Language.Get("OK"): Connector.Instance.error;
				if (b) {
					UsrGameAccount acc = GameAccountService.GetUsrGameAccount();
					UsrShip usrShip = acc.shipDict[_cfgThingId];
					if (usrShip.status == Model.BuildingStatus.Locked) {
						CfgShip cfgShip = RepositoryDao<CfgShip>.Get(usrShip.cfgThingId);
						if (usrShip.star == 1) {
							acc.DisplayShortNotice(string.Format(Language.Get("{0} unlocked."), Language.Get(cfgShip.name)));
						} else {
							acc.DisplayShortNotice(string.Format(Language.Get("{0} upgraded to {1} stars."), Language.Get(cfgShip.name), usrShip.star));
						}
					}

					AnalyticsService.LogEventShipStarUp(usrShip);
				}
				callback(b);
			};
			
			Dictionary <string, string> data = new Dictionary<string, string>();
			data.Add("cfgThingId", _cfgThingId);
			
			Connector.Instance.RequestNeedToken("ship/starup", data, func, false, true);
		}
		
		
		/// <summary>
		/// Unlike the other actions, the caller's callback runs before the notice and analytics.
		/// The level notice is shown whatever the ship's status.
		/// </summary>
		public static void LevelUp (string _cfgThingId, int currentLevel, Action <bool> callback) {
			Action<bool> func = (b) => {
				status = b? Language.Get("OK"): Connector.Instance.error;
				callback(b);
				if (b) {
					UsrGameAccount acc = GameAccountService.GetUsrGameAccount();
					UsrShip usrShip = acc.shipDict[_cfgThingId];
					acc.DisplayShortNotice(string.Format(Language.Get("{0} upgraded to Lv{1}."), Language.Get(usrShip.character.name), usrShip.level));
					AnalyticsService.LogEventShipLevelUp(usrShip);
				}
			};
			
			Dictionary <string, string> data = new Dictionary<string, string>();
			data.Add("cfgThingId", _cfgThingId);
			
			Connector.Instance.RequestNeedToken("ship/levelup", data, func, false, true);
		}
		
		
		/// <summary>
		/// cfgShipId is sent under the field name "cfgThingId". The level notice appears only when
		/// the ship's status is Locked after the reply.
		/// </summary>
		public static void FinishLevelUp (string cfgShipId, string cfgConsumableId, int stack, bool byGem, Action <bool> callback, bool blocking = false) {
			Action<bool> func = (b) => {
				status = b? Language.Get("OK"): Connector.Instance.error;
				if (b) {
					UsrGameAccount acc = GameAccountService.GetUsrGameAccount();
					UsrShip usrShip = acc.shipDict[cfgShipId];
					if (usrShip.status == Model.BuildingStatus.Locked) {
						acc.DisplayShortNotice(string.Format(Language.Get("{0} upgraded to Lv{1}."), Language.Get(usrShip.character.name), usrShip.level));
					}
				}
				callback(b);
			};
			
			Dictionary <string, string> data = new Dictionary<string, string>();
			data.Add("cfgThingId", cfgShipId);
			data.Add("cfgConsumableId", cfgConsumableId);
			data.Add("stack", stack.ToString());
			data.Add("byGem", byGem? "1": "0");
			
			Connector.Instance.RequestNeedToken("ship/finish_levelup", data, func, false, blocking);
		}
		
		
		/// <summary>
		/// Only updates status and forwards the result.
		/// </summary>
		public static void CancelLevelUp (string _cfgThingId, Action <bool> callback) {
			Action<bool> func = (b) => {
				status = b? Language.Get("OK"): Connector.Instance.error;
				callback(b);
			};
			
			Dictionary <string, string> data = new Dictionary<string, string>();
			data.Add("cfgThingId", _cfgThingId);
			
			Connector.Instance.RequestNeedToken("ship/cancel_levelup", data, func, false, true);
		}
		
		
		/// <summary>
		/// Sends the ship and crew config ids and only updates status on reply.
		/// </summary>
		public static void Equip (string _cfgShipId, string _cfgCrewId, Action <bool> callback) {
			Action<bool> func = (b) => {
				status = b? Language.Get("OK"): Connector.Instance.error;
				callback(b);
			};
			
			Dictionary <string, string> data = new Dictionary<string, string>();
			data.Add("cfgShipId", _cfgShipId);
			data.Add("cfgCrewId", _cfgCrewId);
			
			Connector.Instance.RequestNeedToken("ship/equip", data, func, false, true);
		}

		
		/// <summary>
		/// cfgShipIds and counts are parallel and sent as indexed fields. For example, ["a","b"]
		/// with [2,1] becomes count=2, cfgShipId0=a, rCount0=2, cfgShipId1=b, rCount1=1. counts
		/// needs at least as many items as cfgShipIds.
		/// </summary>
		public static void Repair (List <string> cfgShipIds, List <int> counts, bool instant, Action <bool> callback) {
			Action<bool> func = (b) => {
				status = b? Language.Get("OK"): Connector.Instance.error;
				if (b) {
					AnalyticsService.LogEventRepairStart(instant);
					
					// An instant repair is already done, so it gets notices and a completion log
					// at once. Otherwise a repair notification is scheduled.
					if (instant) {
						UpdateNoticeOnShipRepaired(cfgShipIds.ToArray(), counts.ToArray());
						
						// Total units repaired across all entries, such as 3 for the example
						// above, logged as the completion count.
						int count = 0;
						foreach (int c in counts) {
							count += c;
						}
						
						AnalyticsService.LogEventRepairComplete(count, string.Empty, 0, true);
					} else {
						NotificationService.ScheduleRepairNotificationIfNeeded();
					}
				}
				callback(b);
			};
			
			Dictionary <string, string> data = new Dictionary<string, string>();
			data.Add("count", cfgShipIds.Count.ToString());
			data.Add("instant", (instant? "1": "0"));
			
			for (int i = 0; i < cfgShipIds.Count; i ++) {
				data.Add(string.Format("cfgShipId{0}", i), cfgShipIds[i]);
				data.Add(string.Format("rCount{0}", i), counts[i].ToString());
			}
			
			Connector.Instance.RequestNeedToken("ship/repair", data, func, false, true);
		}

		/// <summary>
		/// Shows one notice per ship, pairing each id with the count at the same index.
		/// </summary>
		private static void UpdateNoticeOnShipRepaired(string[] cfgShipIds, int[] counts) {
			UsrGameAccount acc = GameAccountService.GetUsrGameAccount();
			for (int i = 0; i < cfgShipIds.Length; i++) {
				CfgShip ship = RepositoryDao<CfgShip>.Get(cfgShipIds[i]);
				acc.DisplayShortNotice(string.Format(Language.Get("{0} x {1} repaired."), Language.Get(ship.character.name), counts[i]));
			}
		}
		
		/// <summary>
		/// Before sending, snapshots the repair list and each entry's repairing count, because the
		/// lambda later reads the live account, whose repair state may have changed by then. Every
		/// listed id must be in shipDict, or the indexer throws.
		/// </summary>
		public static void FinishRepair (string cfgConsumableId, int stack, bool byGem, Action <bool> callback, bool blocking = false) {
			UsrGameAccount acc = GameAccountService.GetUsrGameAccount();
			string [] repairList = acc.repairList.ToArray();
			int [] count = new int [repairList.Length];
			
			for (int i = 0; i < count.Length; i++) {
				count[i] = acc.shipDict[repairList[i]].repairing;
			}

			Action<bool> func = (b) => {
				status = b? Language.Get("OK"): Connector.Instance.error;
				// Runs whether or not b is true. An emptied live repair list yields notices built
				// from the snapshot, while a non-empty one reschedules the repair notification.
				if (acc.repairList.Count == 0) {
					UpdateNoticeOnShipRepaired(repairList, count);
				} else {
					NotificationService.ScheduleRepairNotificationIfNeeded();
				}
				callback(b);

				if (b) {
					// Logs the number of repair-list entries, not the summed unit counts, and only
					// after the caller's callback has run.
					AnalyticsService.LogEventRepairComplete(repairList.Length, cfgConsumableId, stack, byGem);
				}
			};
			
			Dictionary <string, string> data = new Dictionary<string, string>();
			data.Add("cfgConsumableId", cfgConsumableId);
			data.Add("stack", stack.ToString());
			data.Add("byGem", byGem? "1": "0");
			
			Connector.Instance.RequestNeedToken("ship/finish_repair", data, func, false, blocking);
		}
		
		/// <summary>
		/// The only field sent is the fixed "dummy" entry. On success, a fixed localized notice is
		/// shown.
		/// </summary>
		public static void CancelRepair (Action <bool> callback, bool blocking = false) {
			Action<bool> func = (b) => {
				status = b? Language.Get("OK"): Connector.Instance.error;
				if (b) {
					UsrGameAccount acc = GameAccountService.GetUsrGameAccount();
					acc.DisplayShortNotice(Language.Get("Repairing of ships cancelled."));
				}
				callback(b);
			};
			
			Dictionary <string, string> data = new Dictionary<string, string>();
			data.Add("dummy", "x");
			
			Connector.Instance.RequestNeedToken("ship/cancel_repair", data, func, false, blocking);
		}
		
		/// <summary>
		/// Sends the ship id and only updates status on reply.
		/// </summary>
		public static void DeleteDamaged (string cfgShipId, Action <bool> callback, bool blocking = false) {
			Action<bool> func = (b) => {
				status = b? Language.Get("OK"): Connector.Instance.error;
				callback(b);
			};
			
			Dictionary <string, string> data = new Dictionary<string, string>();
			data.Add("cfgShipId", cfgShipId);
			Connector.Instance.RequestNeedToken("ship/delete_damaged", data, func, false, blocking);
		}

		/// <summary>
		/// The destroyed-count notice uses the count passed in, not a value read back from the
		/// account.
		/// </summary>
		public static void Destroy(string positionId, string cfgShipId, int count, Action<bool> callback) {
			Action<bool> func = (b) => {
				status = b? Language.Get("OK"): Connector.Instance.error;
				if (b) {
					UsrGameAccount acc = GameAccountService.GetUsrGameAccount();
					CfgShip ship = RepositoryDao<CfgShip>.Get(cfgShipId);
					acc.DisplayShortNotice(string.Format(Language.Get("{0} x {1} destroyed."), Language.Get(ship.character.name), count));
				}
				callback(b);
			};

			Dictionary<string, string> data = new Dictionary<string, string>();
			data.Add("positionId", positionId);
			data.Add("cfgShipId", cfgShipId);
			data.Add("count", count.ToString());
			Connector.Instance.RequestNeedToken("ship/destroy", data, func, false, true);
		}

		/// <summary>
		/// Sets status to "Transforming Ships" before sending, and success appends to it, giving
		/// "Transforming Ships...OK." unless another reply changes status in between. The notice
		/// and analytics appear only when the recipe's cfgThingId resolves to a CfgShip.
		/// </summary>
		public static void Transform (string _cfgRecipeId, int stack, Action <bool> callback) {
			Action <bool> func = (b) => {
				status = b? status + "...OK.": Connector.Instance.error;
				if (b) {
					UsrGameAccount acc = GameAccountService.GetUsrGameAccount();
					CfgRecipe cfgRecipe = RepositoryDao<CfgRecipe>.Get(_cfgRecipeId);
					CfgShip cfgShip = RepositoryDao<CfgShip>.Get(cfgRecipe.cfgThingId);
					if (cfgShip != null) {
						acc.DisplayShortNotice(string.Format(Language.Get("{0} x {1} transformed."), Language.Get(cfgShip.character.name), stack));

						AnalyticsService.LogEventShipTransform(_cfgRecipeId, stack);
					}
				}
				callback(b);
			};
			
			status = "Transforming Ships";
			Dictionary <string, string> data = new Dictionary<string, string>();
			data.Add("cfgRecipeId", _cfgRecipeId);
			data.Add("stack", stack.ToString());
			Connector.Instance.RequestNeedToken("ship/transform", data, func, false, true);
		}
		
		
		/// <summary>
		/// Sends ship id, modifier id and slot. On reply, it only updates status and forwards the
		/// result.
		/// </summary>
		public static void EquipModifier (string cfgShipId, string usrModifierId, string slot, Action <bool> callback) {
			Action<bool> func = (b) => {
				status = b? Language.Get("OK"): Connector.Instance.error;
				callback(b);
			};
			
			Dictionary <string, string> data = new Dictionary<string, string>();
			data.Add("cfgShipId", cfgShipId);
			data.Add("usrModifierId", usrModifierId);			
			data.Add("slot", slot);			
			Connector.Instance.RequestNeedToken("ship/equip_modifier", data, func, false, true);
		}
		
		/// <summary>
		/// Sends ship id, slot, consumable id and byGem as "1" or "0". On reply, it only updates
		/// status and forwards the result.
		/// </summary>
		public static void ClearModifier (string cfgShipId, string slot, string cfgConsumableId, bool byGem, Action <bool> callback) {
			Action<bool> func = (b) => {
				status = b? Language.Get("OK"): Connector.Instance.error;
				callback(b);
			};
			
			Dictionary <string, string> data = new Dictionary<string, string>();
			data.Add("cfgShipId", cfgShipId);			
			data.Add("slot", slot);			
			data.Add("cfgConsumableId", cfgConsumableId);			
			data.Add("byGem", byGem? "1": "0");			

			Connector.Instance.RequestNeedToken("ship/clear_modifier", data, func, false, true);
		}
	}
}
