/*
 * Schedules and cancels local device notifications for game timers: building upgrades and
 * demolitions, research, ship production, fleet operations, regular quests, free draw lots, AP
 * refill and ship repair. Each timer is read from the current UsrGameAccount after its progress is
 * refreshed, converted from minutes to seconds, and passed to UTNotifications with the NotifyType
 * value as the notification id, which is also the id used to cancel it. Per-type opt-outs live in
 * PlayerPrefs and are checked on every schedule. Init subscribes to the push registration event,
 * which fills the provider and id that RegisterPushNotification later sends to the server.
 */
using System.Collections.Generic;
using UnityEngine;
using Model;
using Model.Game;
using Model.Farm;
using Model.Item;
using Model.Battle;

namespace Service {
	public class NotificationService : BaseService {
        /// <summary>
        /// Each value is cast to int and used as the UTNotifications id, and its name forms the
        /// PlayerPrefs key, so renumbering a member orphans already scheduled notifications and
        /// renaming one resets the player's stored choice.
        /// </summary>
        public enum NotifyType
        {
            Building = 0,
            Research = 1,
            ShipBuildingBs = 2,
            ShipBuildingTank = 3,
            ShipBuildingSpeeder = 4,
            ShipBuildingRanger = 5,
            ShipBuildingLandTank = 6,
            ShipBuildingLandSpeeder = 7,
            ShipBuildingLandRanger = 8,
            Mining = 9,
            Mining1 = 10,
            Mining2 = 11,
            Scouting = 12,
            Scouting1 = 13,
            Scouting2 = 14,
            InternalAffair = 15,
            FreeChest = 16,
            ApFull = 17,
            Repair = 18,
            EventStarted = 19,
            DefeatedInPvp = 20,
            WinInPvp = 21,
            MothershipArrive = 22,
            TradingEnded = 23,
            AttackResult = 24,
            SpyAlert = 25,
            SpyInfo = 26,
            AttackAlert = 27,
            CapitalAttackAlert = 28
        }
        /// <summary>
        /// Set by Init so that later calls skip initialization and do not attach the registration
        /// handler a second time.
        /// </summary>
        public static bool initialized = false;

        public static void Init()
        {
            if (!initialized)
            {
                initialized = true;
                // Must run before any schedule or cancel call, since those all go through
                // UTNotifications.Manager.Instance.
                UTNotifications.Manager.Instance.Initialize(false, 0, false);
                UTNotifications.Manager.OnSendRegistrationIdHandler registrationHandler = null;
                registrationHandler = OnRegistrationId;
                UTNotifications.Manager.Instance.OnSendRegistrationId += registrationHandler;
            }
        }

        /// <summary>
        /// Holds "OK" after a successful server call from this class, or the Connector error text
        /// after a failed one. It is empty until the first call finishes.
        /// </summary>
        private static string _status = string.Empty;
        public static string status { get { return _status; } set { _status = value; } }
        private static string _pushProvider = string.Empty;
        public static string pushProvider { get { return _pushProvider; } set { _pushProvider = value; } }
        /// <summary>
        /// Stays empty until OnRegistrationId fires, so RegisterPushNotification called earlier
        /// sends empty provider and id values.
        /// </summary>
        private static string _registrationId = string.Empty;
        public static string registrationId { get { return _registrationId; } set { _registrationId = value; } }

        /// <summary>
        /// Invoked by UTNotifications once the device has a push id. It only stores the values and
        /// does not contact the server itself.
        /// </summary>
        private static void OnRegistrationId(string providerName, string id)
        {
            pushProvider = providerName;
            registrationId = id;
        }

        public static void RegisterPushNotification(System.Action<bool> callback)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("pushRrovider", pushProvider);
            parameters.Add("pushId", registrationId);
            // Records the outcome in status before forwarding it, so status is already updated
            // when the caller's callback runs. A null callback is allowed.
            System.Action<bool> innerCallback = (succeeded) => {
                status = succeeded ? "OK" : Connector.Instance.error;
                if (callback != null) callback(succeeded);
            };
            Connector.Instance.RequestNeedToken("account/register_push", parameters, innerCallback, false, true);
        }


        /// <summary>
        /// Sends a per-type toggle to the server using a free-form type string. It does not touch
        /// the local PlayerPrefs preference read by IsNotificationEnabled.
        /// </summary>
        public static void EnableNotification(string notificationType, bool enable, System.Action<bool> callback)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("notificationType", notificationType);
            parameters.Add("enable", enable ? "1" : "0");
            System.Action<bool> innerCallback = (succeeded) => {
                status = succeeded ? "OK" : Connector.Instance.error;
                if (callback != null) callback(succeeded);
            };
            Connector.Instance.RequestNeedToken("account/notification", parameters, innerCallback, false, true);
        }

        public static void ScheduleNotification(int triggerInSeconds, string title, string text, NotifyType notifyType)
        {
            // Every scheduling path in this class ends here, so a type the player switched off is
            // never handed to UTNotifications.
            if (!IsNotificationEnabled(notifyType)) return;
            // Example: a repair timer is scheduled with id 18, the same id
            // CancelNotification(NotifyType.Repair) later cancels.
            UTNotifications.Manager.Instance.ScheduleNotification(triggerInSeconds, title, text, (int)notifyType, null, null, -1);  
        }

		public static void ScheduleBuildingNotification(string positionId)
		{
			UsrGameAccount usrGameAccount = GameAccountService.GetUsrGameAccount ();
			// The dictionary indexer throws if positionId is not a key, so callers must pass an
			// existing building slot.
			UsrBuilding usrBuilding = usrGameAccount.buildingDict [positionId];
			// Progress is refreshed before minutesToFinishProgress is read. Without this, the
			// delay would reflect stale progress.
			usrBuilding.UpdateProgress (usrGameAccount);
			// The target level is level + 1 because the upgrade is still running. A level 3
			// building yields "Lv4".
			string message = string.Format (Language.Get ("{0} upgraded to Lv{1}."), Language.Get(usrBuilding.cfgThing.name), (usrBuilding.level + 1));  
            // Minutes become whole seconds by truncation. For example, 2.5 minutes gives 150
            // seconds, and 0.01 minutes gives 0.
            ScheduleNotification((int)(usrBuilding.minutesToFinishProgress * 60), Language.Get("Building Finished."), message, NotifyType.Building);  
		}

        public static void ScheduleDemolishNotification(string positionId)
        {
            UsrGameAccount usrGameAccount = GameAccountService.GetUsrGameAccount();
            UsrBuilding usrBuilding = usrGameAccount.buildingDict[positionId];
            usrBuilding.UpdateProgress(usrGameAccount);
            // Unlike the upgrade message, this uses the current level, not level + 1.
            string message = string.Format(Language.Get("Lv{0} {1} demolished."), usrBuilding.level, Language.Get(usrBuilding.cfgThing.name));
            ScheduleNotification((int)(usrBuilding.minutesToFinishProgress * 60), Language.Get("Building Demolished."), message, NotifyType.Building);
        }

		public static void ScheduleShipProductionNotification(NotifyType notifyType, string positionId)
        {
			UsrGameAccount usrGameAccount = GameAccountService.GetUsrGameAccount ();
			UsrBuilding usrBuilding = usrGameAccount.buildingDict [positionId];
			// Production has its own progress update and timer, separate from the building upgrade
			// timer.
			usrBuilding.UpdateProdProgress (usrGameAccount);
			CfgShip cfgShip = RepositoryDao<CfgShip>.Get (usrBuilding.prodCfgId);
			// If no ship config exists for prodCfgId, nothing is scheduled and no error is raised.
			if (cfgShip != null)
			{
				string message = string.Format (Language.Get ("{0} x {1} crafted."), Language.Get(cfgShip.character.name), usrBuilding.prodChosen);  
                ScheduleNotification((int)(usrBuilding.minutesToFinishProd * 60), Language.Get("Ship Production Finished."), message, notifyType);
			}
        }

		/// <summary>
		/// Schedules a notification for every building whose production is running and whose yard
		/// type matches notifyType. Several matching yards are all scheduled with the same id.
		/// </summary>
		public static void AddShipProductionNotificationIfAny(NotifyType notifyType)
		{
			UsrGameAccount usrGameAccount = GameAccountService.GetUsrGameAccount ();
			foreach (KeyValuePair<string, UsrBuilding> item in usrGameAccount.buildingDict)
			{
				if (item.Value.prodStatus == BuildingStatus.Upgrading)
				{
					// Maps each ship notification type to one yard type. Notification types
					// outside these seven cases schedule nothing.
					switch (notifyType)
					{
                        case NotifyType.ShipBuildingBs:
							if (item.Value.thingType == ThingType.BsYard)
								ScheduleShipProductionNotification (notifyType, item.Key);
						break;
                        case NotifyType.ShipBuildingTank:
							if (item.Value.thingType == ThingType.CvYard)
								ScheduleShipProductionNotification (notifyType, item.Key);
						break;
                        case NotifyType.ShipBuildingSpeeder:
							if (item.Value.thingType == ThingType.DsYard)
								ScheduleShipProductionNotification (notifyType, item.Key);
						break;
                        case NotifyType.ShipBuildingRanger:
							if (item.Value.thingType == ThingType.FgYard)
								ScheduleShipProductionNotification (notifyType, item.Key);
						break;
                        case NotifyType.ShipBuildingLandTank:
							if (item.Value.thingType == ThingType.CvLandYard)
								ScheduleShipProductionNotification (notifyType, item.Key);
						break;
                        case NotifyType.ShipBuildingLandSpeeder:
							if (item.Value.thingType == ThingType.DsLandYard)
								ScheduleShipProductionNotification (notifyType, item.Key);
						break;
                        case NotifyType.ShipBuildingLandRanger:
							if (item.Value.thingType == ThingType.FgLandYard)
								ScheduleShipProductionNotification (notifyType, item.Key);
						break;
					}
				}
			}
		}

		public static void ScheduleFleetNotification(FleetType fleetType)
		{
			UsrGameAccount usrGameAccount = null;
			UsrStage usrStage = null;
            // Fleet types outside the four cases keep this Mining1 default.
            NotifyType notifyType = NotifyType.Mining1;
			switch (fleetType) {
			case FleetType.Mining1:
                    notifyType = NotifyType.Mining1;
				break;
			case FleetType.Mining2:
                notifyType = NotifyType.Mining2;                    
				break;
			case FleetType.Explore1:
                notifyType = NotifyType.Scouting1;
				break;
			case FleetType.Explore2:
                notifyType = NotifyType.Scouting2;
				break;
			}
			usrGameAccount = GameAccountService.GetUsrGameAccount ();
			// The stage is looked up by the enum name, so stageDict must be keyed by
			// FleetType.ToString(). A missing key throws.
			usrStage = usrGameAccount.stageDict [fleetType.ToString ()];
			usrStage.Update ();
			string message = string.Format (Language.Get ("Operation of {0} finished."), Language.Get(FleetService.GetFleetName(fleetType)));
			// A stage that is not started gets no notification, even though the message has
			// already been built.
			if (usrStage.started)
            {
                ScheduleNotification((int)(usrStage.minutesToFinish * 60), Language.Get("Mining Finished"), message, notifyType);
            } 
		}

		/// <summary>
		/// Loops over all stages but schedules only the one whose fleet type matches notifyType and
		/// has started. ScheduleFleetNotification then looks that stage up again by name.
		/// </summary>
		public static void AddFleetNotificationIfAny(NotifyType notifyType)
		{
			UsrGameAccount usrGameAccount = GameAccountService.GetUsrGameAccount ();
			foreach (KeyValuePair<string, UsrStage> item in usrGameAccount.stageDict)
			{
				UsrStage usrStage = item.Value;
				switch (usrStage.stageType)
				{
				case FleetType.Explore1:
                        if (notifyType == NotifyType.Scouting1 && usrStage.started)
						ScheduleFleetNotification (usrStage.stageType);
					break;
				case FleetType.Explore2:
                        if (notifyType == NotifyType.Scouting2 && usrStage.started)
						ScheduleFleetNotification (usrStage.stageType);
					break;
				case FleetType.Mining1:
                        if (notifyType == NotifyType.Mining1 && usrStage.started)
						ScheduleFleetNotification (usrStage.stageType);
					break;
				case FleetType.Mining2:
                        if (notifyType == NotifyType.Mining2 && usrStage.started)
						ScheduleFleetNotification (usrStage.stageType);
					break;
				default:
					break;
				}
			}
		}

		public static void AddInternalAffairNotificationIfAny()
		{
			UsrGameAccount usrGameAccount = GameAccountService.GetUsrGameAccount ();
			foreach (KeyValuePair<string, UsrQuest> item in usrGameAccount.regularQuests)
			{
				UsrQuest usrQuest = item.Value;
				// A progress below 1 counts as unfinished. Quests at 1 or above are skipped.
				if (usrQuest.progress < 1f)
				{
					ScheduleRegularQuestNotification (item.Key);
				}
			}
		}

		public static void ScheduleRepairNotificationIfNeeded()
		{
			UsrGameAccount usrGameAccount = GameAccountService.GetUsrGameAccount ();
			// The repair timer is refreshed before minutesToFinishRepair is read.
			usrGameAccount.UpdateRepairProgress ();
			// A remaining time of zero or less cancels any pending repair notification instead of
			// scheduling one.
			if (usrGameAccount.minutesToFinishRepair > 0)
			{
				ScheduleNotification ((int)(usrGameAccount.minutesToFinishRepair * 60), Language.Get("Repair finished."), Language.Get("Repair of ships is finished."), NotifyType.Repair);  
			}
			else
            {
                CancelNotification(NotifyType.Repair);
			}
		}

		/// <summary>
		/// Stops at the first building, in dictionary order, that is upgrading or demolishing. Any
		/// other running building timers are not scheduled here.
		/// </summary>
		public static void AddBuildingNotificationIfAny()
		{
			UsrGameAccount usrGameAccount = GameAccountService.GetUsrGameAccount ();
			foreach (KeyValuePair<string, UsrBuilding> item in usrGameAccount.buildingDict)
			{
				if (item.Value.status == BuildingStatus.Upgrading)
				{
					ScheduleBuildingNotification(item.Key);
					break;
				}
				else if (item.Value.status == BuildingStatus.Demolishing)
				{
					ScheduleDemolishNotification(item.Key);
					break;
				}
			}
		}

		/// <summary>
		/// Like the building scan, this schedules only the first upgrading research found in
		/// dictionary order.
		/// </summary>
		public static void AddResearchNotificationIfAny()
		{
			UsrGameAccount usrGameAccount = GameAccountService.GetUsrGameAccount ();
			foreach (KeyValuePair<string, UsrThing> item in usrGameAccount.thingDict)
			{
				if (item.Value.status == BuildingStatus.Upgrading)
				{
					ScheduleResearchNotification(item.Key);
					break;
				}
			}
		}

		public static void ScheduleResearchNotification(string cfgThingId)
		{
			UsrGameAccount usrGameAccount = GameAccountService.GetUsrGameAccount ();
			UsrThing usrThing = usrGameAccount.thingDict [cfgThingId];
			usrThing.UpdateProgress (usrGameAccount);
			string message = string.Format (Language.Get("{0} upgraded to Lv{1}."), Language.Get(usrThing.cfgThing.name), (usrThing.level + 1));  
            ScheduleNotification((int)(usrThing.minutesToFinishProgress * 60), Language.Get("Research Finished."), message, NotifyType.Research);
		}

		public static void ScheduleRegularQuestNotification(string usrQuestId)
		{
			UsrGameAccount usrGameAccount = GameAccountService.GetUsrGameAccount ();
			UsrQuest usrQuest = usrGameAccount.regularQuests [usrQuestId];
			usrQuest.UpdateProgress (usrGameAccount);
			string message = string.Format (Language.Get ("{0} finished."), Language.Get(usrQuest.title));
            ScheduleNotification((int)(usrQuest.minutesToFinishProgress * 60), Language.Get("Internal Affair Finished."), message, NotifyType.InternalAffair);
		}

		public static void ScheduleFreeChestNotification()
		{
			// The free draw timer is refreshed before minutesToFreeDrawLot is read, so the delay
			// is current.
			GameAccountService.UpdateFreeDrawLot ();
			UsrGameAccount usrGameAccount = GameAccountService.GetUsrGameAccount ();
			// There is no check for a zero delay. A draw lot that is already available is
			// scheduled with 0 seconds.
			ScheduleNotification ((int)(usrGameAccount.minutesToFreeDrawLot * 60), Language.Get("Free Draw lot Available!"), Language.Get("You are granted with free draw lot once!"), NotifyType.FreeChest);  
		}

		public static void ScheduleAPNotificationIfNeeded()
		{
			UsrGameAccount usrGameAccount = GameAccountService.GetUsrGameAccount ();
			int fullEnergyInSeconds = usrGameAccount.FullEnergyInSeconds();
			// A positive value means AP is still refilling, so the notification fires when it
			// reaches full.
			if (fullEnergyInSeconds > 0)
            {
                ScheduleNotification(fullEnergyInSeconds, Language.Get("AP is full."), Language.Get("AP is fully charged!"), NotifyType.ApFull);
            }
			else if (usrGameAccount.energy == usrGameAccount.EnergyCap ())
			{
                CancelNotification(NotifyType.ApFull);
			}
		}

        public static void EnableNotification(NotifyType notifyType, bool enable)
        {
            // The preference is saved before the re-scheduling below. The scheduling goes through
            // ScheduleNotification, which reads this key, so writing it afterwards would filter
            // out a type being switched back on.
            PlayerPrefs.SetInt(string.Format("Push {0}", notifyType.ToString()), enable ? 1 : 0);
            if (enable)
            {
                // Re-creates notifications for timers that are already running. Types without a
                // case here only have their preference stored.
                switch (notifyType)
                {
                    case NotifyType.Building:
                        AddBuildingNotificationIfAny();
                        break;
                    case NotifyType.Research:
                        AddResearchNotificationIfAny();
                        break;
                    case NotifyType.ShipBuildingBs:
                    case NotifyType.ShipBuildingTank:
                    case NotifyType.ShipBuildingSpeeder:
                    case NotifyType.ShipBuildingRanger:
                        AddShipProductionNotificationIfAny(notifyType);
                        break;
                    case NotifyType.Mining1:
                    case NotifyType.Mining2:
                    case NotifyType.Scouting1:
                    case NotifyType.Scouting2:
                        AddFleetNotificationIfAny(notifyType);
                        break;
                    case NotifyType.InternalAffair:
                        AddInternalAffairNotificationIfAny();
                        break;
                    case NotifyType.FreeChest:
                        ScheduleFreeChestNotification();
                        break;
                    case NotifyType.ApFull:
                        ScheduleAPNotificationIfNeeded();
                        break;
                    case NotifyType.Repair:
                        ScheduleRepairNotificationIfNeeded();
                        break;
                }
            }
            else
            {
                // Switching a type off cancels its pending notification by id. Later schedules are
                // then blocked by the stored 0.
                CancelNotification(notifyType);
            }
        }

        public static bool IsNotificationEnabled(NotifyType notifyType)
        {
            // For example, NotifyType.Building maps to the key "Push Building".
            string key = string.Format("Push {0}", notifyType.ToString());
            if (PlayerPrefs.HasKey(key))
                return PlayerPrefs.GetInt(key, 0) == 1;
            // A type the player never toggled counts as enabled.
            return true;
        }

        public static void CancelNotification(NotifyType notifyType)
        {
            UTNotifications.Manager.Instance.CancelNotification((int)notifyType);
        }

        /// <summary>
        /// Maps a yard building type to its ship production notification id. Any other thing type
        /// cancels nothing.
        /// </summary>
        public static void CancelNotification(ThingType thingType)
        {
            switch (thingType)
            {
                case Model.ThingType.BsYard:
                    CancelNotification(NotifyType.ShipBuildingBs);
                    break;
                case Model.ThingType.CvYard:
                    CancelNotification(NotifyType.ShipBuildingTank);
                    break;
                case Model.ThingType.DsYard:
                    CancelNotification(NotifyType.ShipBuildingSpeeder);
                    break;
                case Model.ThingType.FgYard:
                    CancelNotification(NotifyType.ShipBuildingRanger);
                    break;
                case Model.ThingType.CvLandYard:
                    CancelNotification(NotifyType.ShipBuildingLandTank);
                    break;
                case Model.ThingType.DsLandYard:
                    CancelNotification(NotifyType.ShipBuildingLandSpeeder);
                    break;
                case Model.ThingType.FgLandYard:
                    CancelNotification(NotifyType.ShipBuildingLandRanger);
                    break;
            }
        }

        /// <summary>
        /// Maps a fleet type to its mining or scouting notification id, mirroring the mapping in
        /// ScheduleFleetNotification. Other fleet types cancel nothing.
        /// </summary>
        public static void CancelNotification(FleetType fleetType)
        {
            switch (fleetType)
            {
                case FleetType.Mining1:
                    CancelNotification(NotifyType.Mining1);
                    break;
                case FleetType.Mining2:
                    CancelNotification(NotifyType.Mining2);
                    break;
                case FleetType.Explore1:
                    CancelNotification(NotifyType.Scouting1);
                    break;
                case FleetType.Explore2:
                    CancelNotification(NotifyType.Scouting2);
                    break;
            }
        }
    }
}
