/*
 * Manages fleets: their unlock state from account quotas, their layout stored in PlayerPrefs, and
 * their stage state on the server. A layout lives in PlayerPrefs under keys built from the fleet
 * type name. Each filled slot n has "Left<n>" for the ship id, "Left<n>x", "Left<n>y" and
 * "Left<n>z" for its position, and "LeftCount<n>" for its stack. UpdateFleetMapToLocal copies a
 * server stage into those keys. GetLocalCount, GetPowerFromLocal and UpdateUsrStage read them
 * back. UpdateUsrStage, Start, Stop and UpdateIncident each send a string dictionary through
 * Connector.Instance.RequestNeedToken; their callbacks set the shared status, show notices or
 * handle notifications, and then call the caller's callback.
 */
using Model;
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Model.Game;
using Model.Item;
using Model.Battle;


namespace Service
{
	public static class FleetService
	{
		/// <summary>
		/// Holds the text of the last finished request: the localized "OK" on success, or
		/// Connector.Instance.error on failure. Every request callback here overwrites it before
		/// calling the caller's callback.
		/// </summary>
		static string _status;
		public static string status{
			get{
				return _status;
			}
			private set{
				_status = value;
			}
		}

		public static int GetMiningFleetQuota()
		{
			UsrGameAccount acc = GameAccountService.GetUsrGameAccount ();
			// The stored value is cast to int. A missing key gives 0, which leaves both mining
			// fleets locked.
			return (int)acc.vals.GetValueOrDefault (VarType.MiningQuota, 0);			
		}

		public static int GetScoutingFleetQuota()
		{
			UsrGameAccount acc = GameAccountService.GetUsrGameAccount ();
			return (int)acc.vals.GetValueOrDefault (VarType.ExploreQuota, 0);			
		}

		/// <summary>
		/// Mining and scouting fleets unlock by quota: the second fleet needs a quota of at least
		/// 2. Offense1, Defense1 and Mothership are never locked, and any type not listed falls to
		/// the default and is unlocked.
		/// </summary>
		public static bool IsFleetLocked(FleetType fleetType)
		{
			switch (fleetType) {
			case FleetType.Mining1:
				return GetMiningFleetQuota() < 1;
			case FleetType.Mining2:
				return GetMiningFleetQuota() < 2;
			case FleetType.Explore1:
				return GetScoutingFleetQuota() < 1;
			case FleetType.Explore2:
				return GetScoutingFleetQuota() < 2;
			case FleetType.Offense1:
			case FleetType.Defense1:
			case FleetType.Mothership:
				return false;
			case FleetType.Offense2:case FleetType.Offense3:
			case FleetType.Offense4:case FleetType.Offense5:
			case FleetType.Offense6:
				// Uses the enum member's numeric value minus one as the number of ground fleets
				// needed. The fleet stays locked while that number is greater than the
				// GroundFleetCount value.
				var count = (int)fleetType - 1;
				UsrGameAccount acc = GameAccountService.GetUsrGameAccount ();
				return count > acc.vals.GetValueOrDefault (VarType.GroundFleetCount, 0);
			default:
				return false;
			}
		}

		/// <summary>
		/// Only the four quota-based fleets have unlock text. Every other type gets an empty
		/// string.
		/// </summary>
		public static string GetUnlockText(FleetType fleetType)
		{
			switch (fleetType) {
			case FleetType.Mining1:
				return GameAccountService.GetUnlockFeatureText (VarType.MiningQuota, 1);
			case FleetType.Mining2:
				return GameAccountService.GetUnlockFeatureText (VarType.MiningQuota, 2);
			case FleetType.Explore1:
				return GameAccountService.GetUnlockFeatureText (VarType.ExploreQuota, 1);
			case FleetType.Explore2:
				return GameAccountService.GetUnlockFeatureText (VarType.ExploreQuota, 2);
			default:
				return "";
			}
		}

		/// <summary>
		/// Returns null when the account has no stage dictionary or no entry for this fleet type
		/// name.
		/// </summary>
		public static UsrStage GetUsrStage(string fleetType)
		{
			var acc = GameAccountService.GetUsrGameAccount();
			if (acc.stageDict != null) {
				return acc.stageDict.GetValueOrDefault(fleetType, null);
			}
			return null;
		}

		/// <summary>
		/// Sums the stack counts of slots 1 to 15. An unset slot counts as 0.
		/// </summary>
		public static int GetLocalCount(string fleetType)
		{
			var pc = 0;
			for (var i = 0; i < 15; i++) {
				pc += PlayerPrefs.GetInt (fleetType + ".LeftCount" + (i + 1),0);
			}
			return pc;
		}

		/// <summary>
		/// The first pass counts the slots from 1 to 16 that hold a ship id. The second pass packs
		/// those slots into arrays indexed from 0 to count minus 1. For example, if slots 2 and 5
		/// are filled, count is 2: index 0 takes slot 2 and index 1 takes slot 5, and they are sent
		/// as x0… and x1….
		/// </summary>
		public static void UpdateUsrStage(string fleetType, int minutes, string desc,  bool refillFleet ,System.Action<bool> callback)
		{
			int count = 0;
			for (int i = 0; i < 16; i++) {
				string usrShipId = PlayerPrefs.GetString (fleetType + ".Left" + (i + 1), string.Empty);
				if(usrShipId != string.Empty){
					count++;
				}
			}
			string[] cfgThingId = new string[count];
			string[] usrShipId2 = new string[count];
			Vector3[] pos = new Vector3[count];
			int[] stack = new int[count];

			for (int i = 0, j=0; j < 16 && i < count; j++) {
				usrShipId2 [i] = PlayerPrefs.GetString (fleetType + ".Left" + (j + 1), string.Empty);
				if(usrShipId2[i] != string.Empty){
					var usrShip = ShipService.GetUsrShipById (usrShipId2 [i]);
					// A ship id with no matching ship leaves cfgThingId null. string.Format later
					// sends null as an empty string.
					cfgThingId [i] = usrShip != null ? usrShip.cfgThingId : null;
					pos[i] = new Vector3(
						PlayerPrefs.GetFloat (fleetType + ".Left" + (j + 1) + "x", 0.0f),
						PlayerPrefs.GetFloat (fleetType + ".Left" + (j + 1) + "y", 0.0f),
						PlayerPrefs.GetFloat (fleetType + ".Left" + (j + 1) + "z", 0.0f)
					);
					// The stack is read by the original slot number j, not the packed index i, so
					// it stays paired with the ship id read above.
					stack[i] = PlayerPrefs.GetInt (fleetType + ".LeftCount" + (j + 1),0);
					i++;
				}
			}

			UsrGameAccount acc = GameAccountService.GetUsrGameAccount ();
			// The started flag is captured before the request. The callback compares it with the
			// flag it reads after the response, so a notice appears only when the two differ.
			bool alreadyStarted = acc.stageDict.ContainsKey(fleetType) ? acc.stageDict[fleetType].started : false;

			Action<bool> updateUsrStageCallback = (bool res) => {
                status = res ? Language.Get("OK") : Connector.Instance.error;

				// A failed request sets status to the connector's error and shows no notice, but
				// the caller's callback still runs.
				if(res){
					if(acc.stageDict.ContainsKey(fleetType)){
						bool newStarted = acc.stageDict[fleetType].started;
						if(newStarted != alreadyStarted){
							if(!newStarted)
				                acc.DisplayShortNotice(string.Format(Language.Get("Operation of {0} aborted."), Language.Get(GetFleetName(fleetType))));
							else
				                acc.DisplayShortNotice(string.Format(Language.Get("Operation of {0} started."), Language.Get(GetFleetName(fleetType))));
						}
					}
				}

                callback.Invoke(res);
			};

			Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("refillFleet", refillFleet ? "1" : "0");
			parameters.Add("fleetType", fleetType);
			parameters.Add("desc", desc);
			parameters.Add("minutes", string.Format("{0}", minutes));
			parameters.Add("count", string.Format("{0}", count));

			for(var i=0;i<count;i++){
				// Positions are cast to int, which truncates toward zero: 3.7 becomes 3 and -3.7
				// becomes -3.
				parameters.Add(string.Format("x{0}", i), string.Format("{0}", (int)pos[i].x));
				parameters.Add(string.Format("y{0}", i), string.Format("{0}", (int)pos[i].y));
				parameters.Add(string.Format("z{0}", i), string.Format("{0}", (int)pos[i].z));
				parameters.Add(string.Format("cfgShipId{0}", i), string.Format("{0}", cfgThingId[i]));
				parameters.Add(string.Format("usrShipId{0}", i), string.Format("{0}", usrShipId2[i]));
				parameters.Add(string.Format("stack{0}", i), string.Format("{0}", stack[i]));
			}

			// Each character class has one tactic per fleet, stored under "<fleetType>.Left" plus
			// the class name. When the key is missing, that class's Normal tactic is sent.
			string val = PlayerPrefs.GetString (fleetType+".Left"+nameof(CharacterClass.Tank), Tactic.TankNormal.ToString());
			parameters.Add (nameof(CharacterClass.Tank), val);
			val = PlayerPrefs.GetString (fleetType+".Left"+nameof(CharacterClass.Speeder), Tactic.SpeederNormal.ToString());
			parameters.Add (nameof(CharacterClass.Speeder), val);
			val = PlayerPrefs.GetString (fleetType+".Left"+nameof(CharacterClass.Ranger), Tactic.RangerNormal.ToString());
			parameters.Add (nameof(CharacterClass.Ranger), val);

            Connector.Instance.RequestNeedToken("stage/update", parameters, updateUsrStageCallback, false, true);
		}

		/// <summary>
		/// A fleet with no stage entry counts as not started.
		/// </summary>
		public static bool IsStageStarted(FleetType fleetType)
		{
			UsrGameAccount acc = GameAccountService.GetUsrGameAccount ();

			string key = fleetType.ToString();
			if (acc.stageDict.ContainsKey(key)) {
				UsrStage stage = acc.stageDict [key];
				return stage.started;
			}
			return false;
		}

		/// <summary>
		/// Unlike IsStageStarted, a missing stage defaults to true, so a new fleet starts with
		/// auto-fill on.
		/// </summary>
		public static bool IsStageAutoFill(FleetType fleetType)
		{
			UsrGameAccount acc = GameAccountService.GetUsrGameAccount ();

			string key = fleetType.ToString();
			if (acc.stageDict.ContainsKey(key)) {
				UsrStage stage = acc.stageDict [key];
                return stage.refillFleet;
			}
			return true;
		}

		// calculate power from backend acc
		public static int GetPowerFromAcc(FleetType fleetType)
		{
			// Each ship's power is scaled by its stack over the ship config's troop count, using
			// integer math with the multiplication first. For example, power 300 with stack 5 and
			// troopCount 10 gives 1500 / 10 = 150. Ships whose id finds no ship add nothing. The
			// stack array is indexed in parallel with usrShipList.
			UsrGameAccount acc = GameAccountService.GetUsrGameAccount ();
			int power = 0;

			string key = fleetType.ToString();
			if (acc.stageDict.ContainsKey(key)) {
				UsrStage stage = acc.stageDict [key];
				for (var i = 0; i < stage.usrShipList.Length; i++) {
					UsrShip ship = ShipService.GetUsrShipById (stage.usrShipList [i]);
					if (ship != null) {					
						power += ship.Power(acc.vals) * stage.stack[i] / ship.cfgShip.troopCount;
					}
				}
			}
			return power;
		}

		// calculate power from local player prefs
		public static int GetPowerFromLocal(FleetType fleetType, bool left, string prefix = "")
		{
			// Reads the Left or Right column, slots 1 to 15. With no prefix it uses the same stack
			// scaling as GetPowerFromAcc. With a prefix it adds each ship's full Power(null) and
			// ignores the stored stack.
			var pc = 0;

			var colName = left ? "Left" : "Right";
			var acc = GameAccountService.GetUsrGameAccount ();
			for (var i = 1; i <= 15; i++) {
				var usrShipId = PlayerPrefs.GetString (prefix + fleetType + "."+colName+i, string.Empty);
				if (usrShipId != string.Empty) {
					var usrShip = ShipService.GetUsrShipById (usrShipId);
					var stack = PlayerPrefs.GetInt (prefix + fleetType + "."+colName+"Count" + i,0);
					if (usrShip != null) {
						if (prefix == string.Empty)
						{
							pc += usrShip.Power (acc.vals) * stack / usrShip.cfgShip.troopCount;
						}
						else
						{
							pc += usrShip.Power (null);
						}
					}
				}
			}
			return pc;
		}

		public static void RemoveFleetMapFromLocal(FleetType fleetType)
		{
			// Slots 1 to 16 are deleted, covering every slot that other methods use.
			for (var i = 1; i <= 16; i++) {
				PlayerPrefs.DeleteKey (fleetType + ".Left"+i);
				PlayerPrefs.DeleteKey (fleetType + ".Left"+i+"x");
				PlayerPrefs.DeleteKey (fleetType + ".Left"+i+"y");
				PlayerPrefs.DeleteKey (fleetType + ".Left"+i+"z");
				PlayerPrefs.DeleteKey (fleetType + ".LeftCount"+i);
			}
		}

		/// <summary>
		/// Stage entry j is written to slot j plus 1. Slots above the list's length are not
		/// touched, so older entries there stay unless RemoveFleetMapFromLocal runs first.
		/// </summary>
		public static void UpdateFleetMapToLocal(FleetType fleetType)
		{
			var acc = GameAccountService.GetUsrGameAccount ();
			string key = fleetType.ToString();
			if (acc.stageDict.ContainsKey(key)) {
				UsrStage stage = acc.stageDict [key];
				for (var j = 0; j < stage.usrShipList.Length; j++) 
				{
					Debug.Log (string.Format ("{0} {1}", j, stage.usrShipList [j]));

					var usrShip = ShipService.GetUsrShipById (stage.usrShipList[j]);

					// Stores the ship's repoId as the slot id. UpdateUsrStage and
					// GetPowerFromLocal later pass that id to GetUsrShipById.
					PlayerPrefs.SetString (fleetType + ".Left"+(j+1), usrShip.repoId);
					PlayerPrefs.SetFloat (fleetType + ".Left"+(j+1)+"x", stage.usrShipPos[j].x);
					PlayerPrefs.SetFloat (fleetType + ".Left"+(j+1)+"y", stage.usrShipPos[j].y);
					PlayerPrefs.SetFloat (fleetType + ".Left"+(j+1)+"z", stage.usrShipPos[j].z);
					PlayerPrefs.SetInt (fleetType + ".LeftCount"+(j+1), stage.stack[j]);
				}
			}
		}

		public static void Start(string fleetType, int minutes, System.Action<bool> callback)
		{
			Action<bool> startCallback = (bool res) => {
                status = res ? Language.Get("OK") : Connector.Instance.error;

                // schedule fleet notification
				UsrGameAccount acc = GameAccountService.GetUsrGameAccount ();
				// The stage is looked up even when res is false. If the account holds no stage
				// for this fleet type, no reminder is scheduled.
				UsrStage stage = acc.stageDict.GetValueOrDefault(fleetType, null);
				// Only mining and scouting stages get a scheduled reminder. Offense, defense and
				// mothership stages are left alone.
				if(stage != null)
				switch(stage.stageType){
				case FleetType.Mining1: case FleetType.Mining2:
				case FleetType.Explore1: case FleetType.Explore2:
					NotificationService.ScheduleFleetNotification(stage.stageType);
					break;
				default:
					break;
				}

                // callback
				callback.Invoke(res);
			};

			Dictionary<string, string> parameters = new Dictionary<string, string>();
			parameters.Add("fleetType", fleetType);
			parameters.Add("minutes", string.Format("{0}", minutes));

			Connector.Instance.RequestNeedToken("stage/start", parameters, startCallback, false, true);
		}

		public static void Stop(string fleetType, System.Action<bool> callback)
		{
			// On success the notification for the stage's type is cancelled. The indexer needs the
			// account to hold a stage under this fleet type name.
			Action<bool> stopCallback = (bool res) => {
				status = res ? Language.Get("OK") : Connector.Instance.error;

				// cancel notification
				if(res){
					UsrGameAccount acc = GameAccountService.GetUsrGameAccount ();
					UsrStage stage = acc.stageDict[fleetType];
					NotificationService.CancelNotification(stage.stageType);
				}

                // callback
                callback.Invoke(res);
			};

			Dictionary<string, string> parameters = new Dictionary<string, string>();
			parameters.Add("fleetType", fleetType);

			Connector.Instance.RequestNeedToken("stage/stop", parameters, stopCallback, false, true);
		}

        public static void UpdateIncident(string fleetType, string consumableId, int stack, bool byGem, System.Action<bool> callback)
		{
			// After an incident update, this handles the matching stage. If it is still running,
			// its reminder is rescheduled. If it has finished, the reward panel is shown, the
			// reminder is cancelled and the completion is logged.
			Action<bool> incidentCallback = (bool res) => 
			{
				status = res ? Language.Get("OK") : Connector.Instance.error;

				// Fleet Stage Notification - Start
				UsrGameAccount acc = GameAccountService.GetUsrGameAccount();
				// A stage that is no longer started after the update is reported as finished with
				// a short notice.
				if(acc.stageDict.ContainsKey(fleetType))
				{
					UsrStage us=acc.stageDict[fleetType];
					if(!us.started)
						acc.DisplayShortNotice(string.Format(Language.Get("Operation of {0} finished."),Language.Get(GetFleetName(fleetType))));
				}
				// Fleet Stage Notification - End

				var stage = acc.stageDict;
				foreach(var kv in stage)
				{
					var us = kv.Value;
					// Matches the stage by its stageType name rather than by its dictionary key.
					if(us.stageType.ToString() == fleetType)
					{
						if(us.started)
						{
							// Fleet Stage Notification - Start
							switch(us.stageType){
							case FleetType.Mining1: case FleetType.Mining2:
							case FleetType.Explore1: case FleetType.Explore2:
								NotificationService.ScheduleFleetNotification(us.stageType);
								break;
							default:
								break;
							}
							// Fleet Stage Notification - End
						}
						else
						{
							// Looks for a mining result panel that is still open. Rewards and
							// analytics are handled only when none is open.
							var p = ViewModel.VMManager.ResolveSingle<ViewModel.PanelMiningResultVM>(
								(e) => {return !e.closed;}
							);
							if(p == null){
								// Without a reward bundle no panel is shown and no notification is
								// cancelled, but the completion is still logged below.
								var rd = RepositoryDao<UsrRewardBundle>.Get(us.rewardBundleId);
								if(rd != null)
								{
									switch(us.stageType){
									case FleetType.Mining1: case FleetType.Mining2:
										// A positive score picks a message that names the planet
										// and the score. Otherwise a generic message introduces
										// the rewards.
										if(rd.score > 0)
											ViewModel.PanelRewardsVM.CreateIfNone(rd, 
                                                string.Format(Language.Get("Mining Finished. Score in {0}: {1}."), MapService.GetPlanetName(rd.planetId), rd.score));
										else
											ViewModel.PanelRewardsVM.CreateIfNone(rd, Language.Get("Mining Finished. You've got:"));
										NotificationService.CancelNotification(us.stageType);
										break;
									case FleetType.Explore1: case FleetType.Explore2:
										if(rd.score > 0)
											ViewModel.PanelRewardsVM.CreateIfNone(rd, 
                                                string.Format(Language.Get("Smuggling Finished. Score in {0}: {1}."), MapService.GetPlanetName(rd.planetId), rd.score));
										else
											ViewModel.PanelRewardsVM.CreateIfNone(rd, Language.Get("Smuggling Completed"));
										NotificationService.CancelNotification(us.stageType);
										break;
									default:
										break;
									}
								}

								// analytics
								AnalyticsService.LogEventFleetIncidentComplete(us.stageType, consumableId, stack, byGem);
							}
						}
						// Stops after the first stage whose type matches.
						break;
					}
				}				
				callback.Invoke(res);
			};

			Dictionary<string, string> parameters = new Dictionary<string, string>();
			parameters.Add("fleetType", fleetType);
			parameters.Add("cfgConsumableId", consumableId);
			parameters.Add("stack", stack.ToString());
			parameters.Add("byGem", byGem ? "1" : "0");

			Connector.Instance.RequestNeedToken("stage/update_incident", parameters, incidentCallback, false, false);
		}

		#region fleet name & type

		/// <summary>
		/// Maps a fleet type name to an English display name, which callers pass through
		/// Language.Get. Any name not listed, including null, returns "Npc".
		/// </summary>
		public static string GetFleetName(string fleetType)
		{
            string name = string.Empty;
			switch (fleetType) {
			case "Offense1":
                name = "Offense Fleet I";
				break;
            case "Offense2":
                name = "Offense Fleet II";
				break;
            case "Offense3":
                name = "Offense Fleet III";
				break;
            case "Offense4":
                name = "Offense Fleet IV";
				break;
            case "Offense5":
                name = "Offense Fleet V";
				break;
            case "Offense6":
                name = "Offense Fleet VI";
				break;
            case "Defense1":
                name = "Defense Fleet I";
				break;
            case "Defense2":
                name = "Defense Fleet II";
				break;
            case "Defense3":
                name = "Defense Fleet III";
				break;
            case "Defense4":
                name = "Defense Fleet IV";
				break;
            case "Defense5":
                name = "Defense Fleet V";
				break;
            case "Defense6":
                name = "Defense Fleet VI";
				break;
            case "Mining1":
                name = "Mining Fleet I";
				break;
            case "Mining2":
                name = "Mining Fleet II";
				break;
            case "Mining3":
                name = "Mining Fleet III";
				break;
            case "Mining4":
                name = "Mining Fleet IV";
				break;
            case "Mining5":
                name = "Mining Fleet V";
				break;
            case "Mining6":
                name = "Mining Fleet VI";
				break;
            case "Explore1":
                name = "Scouting Fleet I";
				break;
            case "Explore2":
                name = "Scouting Fleet II";
				break;
            case "Explore3":
                name = "Scouting Fleet III";
				break;
            case "Explore4":
                name = "Scouting Fleet IV";
				break;
            case "Explore5":
                name = "Scouting Fleet V";
				break;
            case "Explore6":
                name = "Scouting Fleet VI";
				break;
            case "Mothership":
                name = "Ground Defense I";
				break;
			default:
                name = "Npc";
				break;
			}
			return name;
		}

		/// <summary>
		/// Uses the enum member's name, so it gives the same result as the string overload.
		/// </summary>
		public static string GetFleetName(FleetType fleetType)
		{
			return GetFleetName (fleetType.ToString ());		
		}

		#endregion

		#region tactic

		/// <summary>
		/// Parses a stored tactic name. An unknown or null string falls through to TankNormal,
		/// whatever class it was read for.
		/// </summary>
		public static Tactic GetTactic(string tactic)
		{
			switch (tactic) {
			case "TankNormal":
				return Tactic.TankNormal;
			case "TankDefensive":
				return Tactic.TankDefensive;
			case "TankOffsensive":
				return Tactic.TankOffsensive;
			case "SpeederNormal":
				return Tactic.SpeederNormal;
			case "SpeederHidden":
				return Tactic.SpeederHidden;
			case "SpeederDefensive":
				return Tactic.SpeederDefensive;
			case "RangerNormal":
				return Tactic.RangerNormal;
			case "RangerShortRange":
				return Tactic.RangerShortRange;
			case "RangerLongRange":
				return Tactic.RangerLongRange;
			}
			return Tactic.TankNormal;
		}


		#endregion

	}
}
