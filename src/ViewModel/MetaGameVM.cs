/*
 * Keeps the logged-in game account in step with the server by checking its timed state and sending
 * a request whenever something finishes or falls due. Each call to Update runs a fixed chain of
 * checks covering buildings, production, research, repair, mines, fleet incidents, PvP, the map,
 * quests, energy, smuggling and fire. Each check first advances progress locally, then sends a
 * request. A bool flag or a pending id list stops a second request of the same kind while one is
 * in flight, and the request's callback clears it. A failed request stamps updateServerFailedTime,
 * and IsServerOK then holds back new requests for 10 seconds. Socket and HTTP error events are
 * subscribed in the constructor and removed in Dispose; acc is assigned in OnLoginDone, and Update
 * reads it only behind the loginDone check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Service;
using Model;

using Model.Farm;
using Model.Item;
using Model.Battle;
using Model.Game;
using Model.SubMap;
using View;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace ViewModel
{
	[ViewModelAttribute(typeof(MetaGameView))]
	public class MetaGameVM : BaseVM
	{
		/// <summary>
		/// Carries no data; UpdateContent receives it and does nothing with it.
		/// </summary>
		public class Parameters
		{
		}
		
		/// <summary>
		/// The account every check reads and changes; it stays unset until OnLoginDone runs.
		/// </summary>
		UsrGameAccount acc;
		/// <summary>
		/// Mine harvests queued by UpdateMine, each due one second after it was queued;
		/// CheckUpdateMineList removes each one once it has been batched.
		/// </summary>
		List<UpdateMineCommand> updateMineList = new List<UpdateMineCommand>();
		/// <summary>
		/// Starts 20 seconds in the past so the first UpdateQuests call already clears its
		/// 10-second gap.
		/// </summary>
		DateTime lastUpdateQuestTime = DateTime.Now - TimeSpan.FromSeconds(20);
		/// <summary>
		/// Fetched once at login; every Update pushes it into the account again.
		/// </summary>
		CfgIapPackage timeLimitedOffer;
		
		public class UpdateMineCommand
		{
			public string positionId;
			public DateTime startTime;
		}

		/// <summary>
		/// Each of these flags is true while its request is in flight, and only that request's
		/// callback sets it back to false.
		/// </summary>
		bool updatingQuests;
		bool updatingSpecialOffer;
		bool updatingSmuggle;
		bool updatingEnergy;
		bool updatingSchedule;
		bool requestingToken;
		bool updatingMap;
		bool unlockingPvpStage;
		/// <summary>
		/// Records the account's PvP stage id at the moment an unlock is sent.
		/// </summary>
		string pvpStageId = string.Empty;
		/// <summary>
		/// Set by an opponent-escape socket event, so an unlock is tried even if the stage has not
		/// expired.
		/// </summary>
		bool forceUnlockPvpStage;
		/// <summary>
		/// Shared by ForceUsrUpdate and CleanUpUsrUpdateIfNeeded, so a get and a clean never run at
		/// the same time.
		/// </summary>
		bool usrUpdating;
		/// <summary>
		/// Set after a successful get; cleared once the clean request returns, whether it succeeded
		/// or failed.
		/// </summary>
		bool cleanUsrUpdateNeed;
		bool updatingFleetIncident;
		string updatingFleetType = string.Empty;
		bool updatingRegularQuest;
		/// <summary>
		/// Held while the error dialog is open, then run once by DialogCallback.
		/// </summary>
		Action callbackWhenFail;
		bool finishRepairSentToServer = false;
		/// <summary>
		/// Positions in the pending auto-production batch; while the list is not empty, no new
		/// batch is built.
		/// </summary>
		List<string> positonIdForProductionUpdate = new List<string>();
		/// <summary>
		/// Shared by the building and research checks, so at most one finish request from either
		/// check is in flight.
		/// </summary>
		List<string> positonIdSentToSever = new List<string>();
		/// <summary>
		/// Starts 60 seconds in the past so IsServerOK returns true from the first tick.
		/// </summary>
		DateTime updateServerFailedTime = DateTime.Now - new TimeSpan(0, 0, 60);
		/// <summary>
		/// Positions in the pending production-finish batch.
		/// </summary>
		List<string> positonIdofProdSentToSever = new List<string>();
		/// <summary>
		/// Positions in the pending mine-harvest batch; kept until the reply arrives, or until the
		/// error dialog closes.
		/// </summary>
		List<string> positonIdForMineUpdate = new List<string>();
		int bsRepairCount;
		int troopRepairCount;
		
		bool stoppingFire;
		bool getEventsInProgress;

		
	    /// <summary>
	    /// Each handler added here is removed again in Dispose, so the socket and HTTP services
	    /// stop calling this VM once it is disposed.
	    /// </summary>
	    public MetaGameVM(VMBundle parameterBundle = null) : base(null)
	    {
			if (parameterBundle != null)
			{
				UpdateContent(parameterBundle.Read<Parameters>());
				
			}
			
			SocketService.instance.onOpponentEscape += PvpOpponentEscape;
			SocketService.instance.onUsrUpdate += ForceUsrUpdate;
			SocketService.instance.onLoginSuccess += OnSocketConnected;
			SocketService.instance.onDuplicateConnection += OnDuplicateConnection;
			SocketService.instance.onObjectUpdate += ObjectUpdate;
			SocketService.instance.onAccountUpdate += AccountUpdate;
			GameAccountService.onLoginDone += OnLoginDone;
			
			// Runs the login handler at once when login has already finished, so acc and its
			// bindings are set without waiting for the event.
			if (GameAccountService.loginDone)
			{
				OnLoginDone();
			}

			
			SDNet.onError += OnHttpError;

			MaintenanceService.ResetRetryCount();
			
		}
		
		
		/// <summary>
		/// Reacts only to the exact network-error text, and only when no open LoginVM exists; the
		/// maintenance check runs after a 0.1 second delay.
		/// </summary>
		void OnHttpError(JObject res)
		{
			string error = res.Value<string>("error");
			if (error == "Network communication error.")
			{
				var login = VMManager.ResolveSingle<LoginVM>((e) => { return !e.closed; });
				if (login == null)
				{
					AppVM.CallCoroutine(() =>
					{
						MaintenanceService.CheckMaintenanceHourIfNecessary(
							CheckMaintenanceCallback);
					}, 0.1f);
				}
			}
		}
		

		/// <summary>
		/// Loads the Maintenance scene whatever status is passed in, keeping the VMs alive.
		/// </summary>
		void CheckMaintenanceCallback(bool status)
		{
			AppVM.LoadLevel("Maintenance", keepVM: true, garbageCollect: true);
		}

		/// <summary>
		/// Binds the account so changes to adventure quests rerun UpdateQuests, and changes to
		/// story, equipment, ships or planet rerun UpdateStory. It then runs one story check, one
		/// quest check, one full Update tick and push registration.
		/// </summary>
		void OnLoginDone()
		{
			
			acc = GameAccountService.GetUsrGameAccount();
			Bind(acc, g => g.adventureQuests, UpdateQuests);
			Bind(acc, g => g.storyFinished, UpdateStory);
			Bind(acc, g => g.equipmentDict, UpdateStory);
			Bind(acc, g => g.shipDict, UpdateStory);
			Bind(acc, g => g.currentPlanetId, UpdateStory);
			if (acc.HasMiningFinished())
			{
				PanelMiningResultVM.Create();
			}

			UpdateStory();
			UpdateQuests();
			timeLimitedOffer = IapService.GetTimeLimitedOffer();
			Update();
			RegisterPush();
		}
		
		/// <summary>
		/// Push registration is skipped entirely when no push provider is set.
		/// </summary>
		void RegisterPush()
		{
			
			
			if (NotificationService.pushProvider != string.Empty)
			{
				NotificationService.RegisterPushNotification(
					RegisterPushCallback);
			}
		}

		/// <summary>
		/// A failed registration is retried after 5 seconds, and this repeats until a registration
		/// succeeds.
		/// </summary>
		void RegisterPushCallback(bool status)
		{
			if (!status)
			{
				AppVM.CallCoroutine(RegisterPush, 5);
			}
		}

		/// <summary>
		/// Throws if a listed position id is not in the repository, because upos is used without a
		/// null check.
		/// </summary>
		void UpdateMovingFleets()
		{
			foreach (string posId in acc.movingFleetPosIds)
			{
				UsrFleetPos upos = RepositoryDao<UsrFleetPos>.Get(posId);
				upos.Update();
			}
		}

		/// <summary>
		/// Reloads the whole account document when the socket reports an account change.
		/// </summary>
		void AccountUpdate(string usrDocId)
		{
			DataService.GetUsrObject(
				typeof(UsrGameAccount).ToString(), usrDocId, null);
		}

		/// <summary>
		/// The schedule fetch waits a random 1 to 11 seconds; for example, NextDouble returning 0.5
		/// gives a delay of 6 seconds. The local schedule is refreshed only if the fetch succeeds.
		/// </summary>
		void ObjectUpdate(string usrDocId)
		{
			System.Random r = new System.Random();
			AppVM.CallCoroutine(() => 
			{
				DataService.GetUsrObject(
					"Model.Atlas.UsrSchedule", usrDocId, 
					(status) =>
					{
						if (status)
						{
							acc.UpdateUsrSchedule();
						}
							
					});
				
			}, (float)r.NextDouble() * 10 + 1);
			
		}

		void UpdateStory()
		{
			Model.Game.CfgStoryTrigger storyTrigger = QuestService.GetStoryTrigger(false);
			if (storyTrigger != null)
			{
				PanelStoryVM.Create(null, storyTrigger);
			}
		}

		/// <summary>
		/// A request needs three things: the quest service asks for adventure quests, none is in
		/// flight, and more than 10 seconds have passed since the last request. A call 8 seconds
		/// after a request does nothing.
		/// </summary>
		void UpdateQuests()
		{
			if (QuestService.ShouldGetAdventureQuest() && !updatingQuests)
			{
				if ((DateTime.Now - lastUpdateQuestTime).TotalSeconds > 10)
				{
					updatingQuests = true;
					
					lastUpdateQuestTime = DateTime.Now;
					QuestService.GetAdventureQuests(GetAdventureQuestsCallback);
				}
			}

		}

		/// <summary>
		/// On failure, Retry resets the timestamp to MinValue so the throttle passes at once, while
		/// Cancel only clears the flag, so the 10-second gap still applies. On success,
		/// updatingQuests stays true until quest generation also finishes.
		/// </summary>
		void GetAdventureQuestsCallback(bool status)
		{
			if (!status)
			{
				MessageVM.CreateMessage("Error",
				                        string.Format(
					"{0}\n{1}", 
					Language.Get("Failed to get new quests."),
					Connector.Instance.error),
				                        "Retry", () =>
				                        {
					updatingQuests = false;
					lastUpdateQuestTime = DateTime.MinValue;
					UpdateQuests();
							
				                        }, true, "Cancel", () =>
				                        {
					updatingQuests = false;
				                        }, false, true);
				return;
			}
			QuestService.GenerateAdvQuestIsNeeded(GenAdvQuestCallback);
		}

		/// <summary>
		/// Retry sends only the generate step again and keeps updatingQuests set; Cancel and
		/// success both release it.
		/// </summary>
		void GenAdvQuestCallback(bool status)
		{
			if (!status)
			{
				MessageVM.CreateMessage("Error",
				                        string.Format(
					"{0}\n{1}", 
					Language.Get("Failed to get new quests."),
					Connector.Instance.error),
				                        "Retry", () =>
				                        {
					QuestService.GenerateAdvQuestIsNeeded(
						GenAdvQuestCallback);
							
				                        }, true, "Cancel", () =>
				                        {
					updatingQuests = false;
				                        }, false, true);
				return;
			}
			updatingQuests = false;
		}
		
		public void UsrUpdateIfConnected()
		{
			if (Connector.Instance.IsConnected())
			{
				ForceUsrUpdate();
			}
		}
	    
		/// <summary>
		/// Removes the same six socket handlers and the HTTP error handler that the constructor
		/// added.
		/// </summary>
		public override void Dispose()
		{
			SocketService.instance.onOpponentEscape -= PvpOpponentEscape;
			SocketService.instance.onUsrUpdate -= ForceUsrUpdate;
			SocketService.instance.onLoginSuccess -= OnSocketConnected;
			SocketService.instance.onDuplicateConnection -= OnDuplicateConnection;
			SocketService.instance.onAccountUpdate -= AccountUpdate;
			SocketService.instance.onObjectUpdate -= ObjectUpdate;

			SDNet.onError -= OnHttpError;
			
			base.Dispose();
		}
		
		public void UpdateContent(Parameters parameters)
		{
		}
		
		/// <summary>
		/// Runs every check once, in this order, on each call; it does nothing until login is done.
		/// </summary>
		public void Update()
		{
			if (GameAccountService.loginDone)
			{
				LoginIfTimeout();
				CheckBuildingProgress();
				CheckProductionProgress();
				CheckResearchProgress();
				CheckRepairProgress();
				UpdateAutoProduction();
				CheckUpdateMineList();
				CheckMiningStages();
				UpdateFleetIncident();
				CheckLockedPvpStage();
				UpdateMap();
				CheckQuestProgress();
				UpdateEnergy();
				UpdateSmuggling();
				UpdateShield();
				UpdateFreeDrawLot();
				UpdateTimeLeftForHelp();
				UpdateDarkTrader();
				CleanUpUsrUpdateIfNeeded();
				UpdateTimeLimitedOfferIfNeeded();
				UpdateMovingFleets();
				GenerateSpecialOfferIfNeeded();
				GetUsrScheduleIfNeeded();
				// Updates the remaining fire time first, so CheckFireFightProgress sees a current
				// minutesToFinishFire.
				acc.UpdateTimeLeftForFire();
				CheckFireFightProgress();
			}
		}

		/// <summary>
		/// A new offer is needed when there are none or when any offer's end time has passed.
		/// </summary>
		void GenerateSpecialOfferIfNeeded()
		{
			bool genNew = false;
			
			if (acc.specialOffers.Count() == 0)
			{
				genNew = true;
			}
			else
			{
				foreach (KeyValuePair<string, ItemOffer> io in acc.specialOffers)
				{
					if (TimeService.TimeRemain(io.Value.endAt).TotalSeconds <= 0)
					{
						genNew = true;
						break;
					}
				}
			}
			
			if (genNew && !updatingSpecialOffer && IsServerOK())
			{
				updatingSpecialOffer = true;
				
				ItemService.GenerateSpecialOffer((status) =>
				{
					updatingSpecialOffer = false;
					
					if (!status)
					{
						updateServerFailedTime = DateTime.Now;
					}
					
					// An offer still expired after the reply counts as a server failure, so the
					// 10-second backoff applies instead of a new request on every tick.
					foreach (KeyValuePair<string, ItemOffer> io in acc.specialOffers)
					{
						if (TimeService.TimeRemain(io.Value.endAt).TotalSeconds <= 0)
						{
							updateServerFailedTime = DateTime.Now;
							break;
						}
					}
				});
			}
			
		}

		/// <summary>
		/// Progress is advanced locally first; the finish is sent only once a smuggle id is set and
		/// progress has reached 1.
		/// </summary>
		void UpdateSmuggling()
		{
			GameAccountService.UpdateSmuggleProgress();
			
			if (acc.cfgSmugglingId != string.Empty && acc.smuggleProgress >= 1 && 
				!updatingSmuggle && IsServerOK())
			{
				updatingSmuggle = true;
				
				MapService.FinishSmuggle(string.Empty, 0, false, (status) =>
				{
					updatingSmuggle = false;
					if (!status)
					{
						updateServerFailedTime = DateTime.Now;
					}
				});
			}
		}
		
		void UpdateDarkTrader()
		{
			GameAccountService.UpdateDarkTrader();
		}
		
		void UpdateTimeLeftForHelp()
		{
			GameAccountService.UpdateTimeLeftForHelp();
		}
		
		void UpdateFreeDrawLot()
		{
			GameAccountService.UpdateFreeDrawLot();
		}
		
		void UpdateShield()
		{
			GameAccountService.UpdateShieldTime();		
		}
		
		/// <summary>
		/// Stops at EnergyCap() plus energyMaxInc; below that, it asks the server at most once per
		/// 60 seconds after energyUpdatedAt. With a cap of 100 plus 20, energy at 119 and 61
		/// seconds elapsed, a request is sent.
		/// </summary>
		public void UpdateEnergy()
		{
			if (acc.energy >= acc.EnergyCap() + acc.energyMaxInc)
			{
				return;
			}
			
			if (TimeService.TimeElapsed(acc.energyUpdatedAt).TotalSeconds >= 60 && 
				!updatingEnergy && IsServerOK())
			{
				updatingEnergy = true;
				GameAccountService.UpdateEnergy((status) =>
				{
					updatingEnergy = false;		
					if (!status)
					{
						updateServerFailedTime = DateTime.Now;
					}
				});
			}
		}

		/// <summary>
		/// Only started stages of the six mining and six explore types are advanced.
		/// </summary>
		void CheckMiningStages()
		{
			foreach (KeyValuePair<string, UsrStage> sp in acc.stageDict)
			{
				UsrStage ustage = sp.Value;
				if (ustage.stageType == FleetType.Mining1 || 
					ustage.stageType == FleetType.Mining2 ||
					ustage.stageType == FleetType.Mining3 ||
					ustage.stageType == FleetType.Mining4 ||
					ustage.stageType == FleetType.Mining5 ||
				    ustage.stageType == FleetType.Mining6 ||
				    ustage.stageType == FleetType.Explore1 ||
				    ustage.stageType == FleetType.Explore2 ||
				    ustage.stageType == FleetType.Explore3 ||
				    ustage.stageType == FleetType.Explore4 ||
				    ustage.stageType == FleetType.Explore5 ||
				    ustage.stageType == FleetType.Explore6)
				{
					if (ustage.started)
					{
						ustage.Update();
					}
				}
			}		
		}
		
		/// <summary>
		/// Fetches from the server when the schedule is outdated and recalculates locally
		/// otherwise; both paths are blocked while a fetch is pending.
		/// </summary>
		public void GetUsrScheduleIfNeeded()
		{
			if (updatingSchedule)
			{
				return;
			}
			
			if (GameAccountService.IsUsrScheduleOutated())
			{
				updatingSchedule = true;
				GameAccountService.GetUsrSchedules(
					GetUsrSchedulesCallback);
			}
			else
			{
				acc.UpdateUsrSchedule();
			}
		}

		void GetUsrSchedulesCallback(bool status)
		{
			if (status)
			{
				acc.UpdateUsrSchedule();
			}
			updatingSchedule = false;
		}

		
		/// <summary>
		/// Relogs in when the connector reports a token timeout, and skips this while a relogin is
		/// pending or during the backoff.
		/// </summary>
		public void LoginIfTimeout()
		{
			if (requestingToken || !IsServerOK())
			{
				return;
			}
			
			
			if (Connector.Instance.IsLoginTimeout())
			{
				requestingToken = true;
				Connector.Instance.ReLogin((status) =>
				{
					requestingToken = false;
					
					if (!status)
					{
						updateServerFailedTime = DateTime.Now;
					}
					else 
					{
						// On an empty repository, FirstOrDefault yields a default pair whose Value
						// is null, so the null check also covers "no entry".
						UsrDownTime downTime = RepositoryDao<UsrDownTime>.GetAll().FirstOrDefault().Value;
						if (downTime != null)
						{
							RepositoryDao<UsrDownTime>.Save();
						}
					}
					
					// Both success and failure notify the open top panel.
					PanelMainTopVM top = VMManager.ResolveSingle<PanelMainTopVM>(
						(e) => { return !e.closed; });
					if (top != null)
					{
						top.OnLoginDone();
					}
				});
			}
		}

		/// <summary>
		/// Updates the map only while a target planet is set and the current position reports
		/// movement.
		/// </summary>
		void UpdateMap()
		{
			if (updatingMap)
			{
				return;
			}
			
			if (GameAccountService.GetUsrGameAccount().targetPlanetId != string.Empty)
			{
				bool isMoving = false;
				MapService.instance.GetCurrentPosition(ref isMoving);
				if (isMoving && IsServerOK())
				{
					updatingMap = true;
					MapService.Update(string.Empty, UpdateMapCallback);
				}
			}
		}
		
		void UpdateMapCallback(bool status)
		{
			updatingMap = false;
			if (!status)
			{
				updateServerFailedTime = DateTime.Now;
			}
		}
		
		/// <summary>
		/// An unlock is tried when the PvP stage has expired or an opponent escaped. If a battle
		/// scene is open or the backoff is active, the escape flag is dropped, and only expiry can
		/// start the unlock again.
		/// </summary>
		void CheckLockedPvpStage()
		{
			if (unlockingPvpStage)
			{
				return;
			}
			if (acc.PvpStageExpired() || forceUnlockPvpStage)
			{
				BattleSceneVM battle = VMManager.ResolveSingle<BattleSceneVM>((e) => { return !e.closed; });
				
				if (battle == null && IsServerOK())
				{
					pvpStageId = acc.pvpUsrStageId;
					unlockingPvpStage = true;
					BattleService.UnlockPvp(UnlockPvpStageCallback);
				}
				else 
				{
					forceUnlockPvpStage = false;
				}
			}
		}
		
		void PvpOpponentEscape()
		{
			forceUnlockPvpStage = true;
		}

		void OnSocketConnected()
		{
			ForceUsrUpdate();
		}
		
		/// <summary>
		/// The only button quits the application.
		/// </summary>
		void OnDuplicateConnection()
		{
			MessageVM.CreateMessage("Info", 
			                        "You logged in from another machine. Tap OK to quit now.", 
			                        "OK", () => {
				Application.Quit();
			}, false, string.Empty, null, false, true);
			
		}
		
		/// <summary>
		/// A failure opens a Retry dialog that calls this method again. A success flags a clean-up
		/// for a later tick and refreshes the mail count.
		/// </summary>
		public void ForceUsrUpdate()
		{
			if (!GameAccountService.loginDone)
			{
				return;
			}
			
			if (usrUpdating)
			{
				return;
			}
			usrUpdating = true;
			
			BattleService.GetUsrUpdateOnly((b) => {
				usrUpdating = false;
				
				if (!b)
				{
					MessageVM.CreateMessage("Error Updating Data", 
					                        BattleService.status, 
					                        "Retry", () => {
						ForceUsrUpdate();
					}, false, string.Empty, null, false, true);
				}
				else
				{
					acc.UpdateLastDefendEvent();
					cleanUsrUpdateNeed = true;
					PanelMainTopVM top = VMManager.ResolveSingle<PanelMainTopVM>(
						(e) => { return !e.closed; });
					if (top != null)
					{
						top.UpdateMailCount();
					}
				}
			});
		}
		
		/// <summary>
		/// The clean-up runs on a tick after the get and shares usrUpdating with it. The need flag
		/// is cleared even on failure, and Retry goes through ForceUsrUpdate, which sets the flag
		/// again when it succeeds.
		/// </summary>
		public void CleanUpUsrUpdateIfNeeded()
		{
			if (cleanUsrUpdateNeed && IsServerOK())
			{
				if (!GameAccountService.loginDone)
				{
					return;
				}
				
				if (usrUpdating)
				{
					return;
				}
				
				usrUpdating = true;
				
				BattleService.CleanUsrUpdate((b) => {
					usrUpdating = false;
					cleanUsrUpdateNeed = false;
					if (!b)
					{
						MessageVM.CreateMessage("Error Updating Data", 
						                        BattleService.status, 
						                        "Retry", () => {
							ForceUsrUpdate();
						}, false, string.Empty, null, false, true);
					}
				});
			}

		}
		
		/// <summary>
		/// Only a success clears the force flag, so an escape-triggered unlock is tried again after
		/// the 10-second backoff.
		/// </summary>
		void UnlockPvpStageCallback(bool status)
		{
			unlockingPvpStage = false;
			if (status)
			{
				forceUnlockPvpStage = false;
			}
			else 
			{
				updateServerFailedTime = DateTime.Now;
			}
		}
		
		/// <summary>
		/// The flag is tested only on entry, so several due stages in one pass each send a request,
		/// and updatingFleetType keeps the last key sent.
		/// </summary>
		void UpdateFleetIncident()
		{
			if (updatingFleetIncident)
			{
				return;
			}
			foreach (KeyValuePair<string, Model.Battle.UsrStage> sp in acc.stageDict)
			{
				Model.Battle.UsrStage ustage = sp.Value;
				
				switch (ustage.stageType) 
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
						if (ustage.started && TimeService.ToLocalTime(
							ustage.nextIncidentTime) < DateTime.Now && IsServerOK())
					{
						updatingFleetType = sp.Key;
						updatingFleetIncident = true;
						Service.FleetService.UpdateIncident(sp.Key, string.Empty, 0, false, UpdateFleetIncidentCallback);
					}
					break;
				}
			}
			
		}
		
		void UpdateFleetIncidentCallback(bool status)
		{
			updatingFleetIncident = false;
			
			if (!status)
			{
				updateServerFailedTime = DateTime.Now;
			}
		}
		
		/// <summary>
		/// Skipped while a batch is pending or while the account status is not empty. Demolished
		/// and level-0 buildings are ignored.
		/// </summary>
		public void UpdateAutoProduction()
		{
			if (positonIdForProductionUpdate.Count > 0)
			{
				return;
			}
			if (acc.status != string.Empty)
			{
				return;	
			}
			Dictionary<string, UsrBuilding> dict = GameAccountService.GetUsrBuildings();
			foreach (KeyValuePair<string, UsrBuilding> b in dict)
			{
				UsrBuilding building = b.Value;
				if (building.status == BuildingStatus.Demolished ||
				    building.level == 0)
				{
					continue;
				}
				if (building.UpdateAutoProduction(acc) && IsServerOK())
				{
					building.prodReady = false;
					building.harvesting = true;
					// Ready buildings are marked as harvesting and batched into one comma-joined
					// request; positions A and B become "A,B".
					positonIdForProductionUpdate.Add(building.positionId);
				}
			}
			
			if (positonIdForProductionUpdate.Count > 0)
			{
				string list = string.Join(",", positonIdForProductionUpdate.ToArray());
				FarmService.UpdateProduction(list, UpdateProductionCallback, false);
			}
		}
		
		/// <summary>
		/// Clears harvesting on every batched building whatever the status, then empties the list
		/// so the next tick can batch again.
		/// </summary>
		public void UpdateProductionCallback(bool status)
		{
			foreach (string pi in positonIdForProductionUpdate)
			{
				UsrBuilding building = acc.buildingDict[pi];
				building.harvesting = false;
			}
			positonIdForProductionUpdate.Clear();
			if (!status)
			{
				updateServerFailedTime = DateTime.Now;
			}
		}
		
		/// <summary>
		/// Only the first building that reaches progress 1 is sent, because of the break. The rest
		/// wait until the callback empties the shared list.
		/// </summary>
		public void CheckBuildingProgress()
		{
			if (positonIdSentToSever.Count > 0)
			{
				return;
			}
			
			List<string> posIds = GameAccountService.GetBuildingInProgress();
			Dictionary<string, UsrBuilding> dict = GameAccountService.GetUsrBuildings();
			foreach (string positionId in posIds)
			{
				UsrBuilding building = dict[positionId];
				if (building.status == BuildingStatus.Upgrading || 
				     building.status == BuildingStatus.Demolishing)
				{
					building.UpdateProgress(acc);
					if (building.progress == 1 && IsServerOK())
					{
						positonIdSentToSever.Add(positionId);
						FarmService.FinishProgress(building.thingType,
						positionId, building.cfgThingId, string.Empty, 
					                           0, false, FinishProgressCallback, false);
						break;
					}
				}
			}
		}
		
		/// <summary>
		/// This is a 10-second backoff after the last failure; a failure at 12:00:00 blocks
		/// requests until 12:00:10.
		/// </summary>
		bool IsServerOK()
		{
			return (DateTime.Now - updateServerFailedTime).TotalSeconds >= 10;
		}

		/// <summary>
		/// Emptying the shared list releases both the building check and the research check.
		/// </summary>
		void FinishProgressCallback(bool status)
		{
			if (!status)
			{
				updateServerFailedTime = DateTime.Now;
			}
			positonIdSentToSever.Clear();
		}
		

		/// <summary>
		/// Regular quests are checked only when started and when their repoId is among the research
		/// items in progress. The flag is tested only before the loop, so several quests can be
		/// sent in one pass.
		/// </summary>
		public void CheckQuestProgress()
		{
			if (!updatingRegularQuest)
			{
				foreach (KeyValuePair<string, UsrQuest> q in acc.regularQuests)
				{
					var quest = q.Value;
					
					if (quest.started && acc.researchInProgress.Contains(quest.repoId))
					{
						quest.UpdateProgress(acc);
						if (quest.progress >= 1 && IsServerOK())
						{
							updatingRegularQuest = true;
							QuestService.UpdateRegularQuest(quest.id, string.Empty, 0, false,
							             UpdateRegularQuest, false);
						}
					}
				}
			}
			
			// Adventure quests advance only locally, and never past the point where progress
			// reaches 1.
			foreach (KeyValuePair<string, UsrQuest> q in acc.adventureQuests)
			{
				var quest = q.Value;
				
				if (quest.progress < 1)
				{
					quest.UpdateProgress(acc);
				}
			}
			
		}
		
		
		void UpdateRegularQuest(bool status)
		{
			updatingRegularQuest = false;
			if (!status)
			{
				updateServerFailedTime = DateTime.Now;
			}
		}
		
		/// <summary>
		/// Each id is looked up among things first, then among ships; an id found in neither is
		/// ignored. Ships finish through FinishLevelUp but share the same callback and pending
		/// list.
		/// </summary>
		public void CheckResearchProgress()
		{
			if (positonIdSentToSever.Count > 0)
			{
				return;
			}
			
			List<string> thingIds = GameAccountService.GetResearchInProgress();
			
			foreach (string thingId in thingIds)
			{
				if (acc.thingDict.ContainsKey(thingId))
				{
					UsrThing thing = acc.thingDict[thingId];
					if (thing.status == BuildingStatus.Upgrading || 
					     thing.status == BuildingStatus.Demolishing)
					{
						thing.UpdateProgress(acc);
						if (thing.progress == 1 && IsServerOK())
						{
							positonIdSentToSever.Add(thingId);
							
							FarmService.FinishProgress(thing.thingType, thingId, 
							                           thing.cfgThingId, string.Empty, 
						                           0, false, FinishProgressCallback, false);
							break;
						}
					}
				}
				else if (acc.shipDict.ContainsKey(thingId))
				{
					UsrShip ship = acc.shipDict[thingId];
					if (ship.status == BuildingStatus.Upgrading || 
					     ship.status == BuildingStatus.Demolishing)
					{
						ship.UpdateProgress(acc);
						if (ship.progress == 1 && IsServerOK())
						{
							positonIdSentToSever.Add(thingId);
							ShipService.FinishLevelUp(thingId,
						                           string.Empty, 
						                           0, false, FinishProgressCallback, false);
							break;
						}
					}
				}
			}
		}
		
		/// <summary>
		/// On failure, keeps the given action for DialogCallback to run when the error dialog's OK
		/// is tapped.
		/// </summary>
		void FinishBuildingCallback(bool status, Action _callbackWhenFail)
		{
			if (!status)
			{
				callbackWhenFail = _callbackWhenFail;
				MessageVM.CreateMessage("Error", FarmService.status, "OK", DialogCallback, false, 
				                        string.Empty, null, false, true);
			}
		}
		
		public void CheckRepairProgress()
		{
			if (finishRepairSentToServer)
			{
				return;
			}
			acc.UpdateRepairProgress();
			
			if (acc.repairList != null && acc.repairList.Count > 0 && 
				acc.repairProgress >= 1 && IsServerOK())
			{
				finishRepairSentToServer = true;
				Service.ShipService.FinishRepair(string.Empty, 
				                         0, false, status =>
				                         {
					finishRepairSentToServer = false;
					if (!status)
					{
						updateServerFailedTime = DateTime.Now;
					}
				}, false);
			}
		}

		/// <summary>
		/// Unlike the building check, every finished production is batched into one request. Only
		/// shipyard types recompute prodProgress here; other types use the value they already hold.
		/// </summary>
		public void CheckProductionProgress()
		{
			if (positonIdofProdSentToSever.Count > 0)
			{
				return;
			}
			
			List<string> posIds = GameAccountService.GetProductionInProgress();
			Dictionary<string, UsrBuilding> dict = GameAccountService.GetUsrBuildings();
			foreach (string positionId in posIds)
			{
				UsrBuilding building = dict[positionId];
				if (building.prodStatus == BuildingStatus.Upgrading || 
				     building.prodStatus == BuildingStatus.Demolishing)
				{
					switch (building.thingType)
					{
					case ThingType.CvYard:
					case ThingType.DsYard:
					case ThingType.FgYard:
					case ThingType.BsYard:
					case ThingType.CvLandYard:
					case ThingType.DsLandYard:
					case ThingType.FgLandYard:
						building.UpdateProdProgress(acc);
						break;
					}
					
					if (building.prodProgress == 1 && IsServerOK())
					{
						positonIdofProdSentToSever.Add(positionId);
					}
				}
			}
			
			if (positonIdofProdSentToSever.Count > 0)
			{
				string list = string.Join(",", positonIdofProdSentToSever.ToArray());
				ShipService.FinishProduction(list, string.Empty, 0, false,
					                             status =>
				                         {
					if (!status)
					{
						updateServerFailedTime = DateTime.Now;
					}
					positonIdofProdSentToSever.Clear();
					
				}, false);
			}
		}
		
		
		public void CheckFireFightProgress()
		{
			if (stoppingFire)
			{
				return;
			}
			
			if (acc.status == ShipStatus.FightingFire.ToString() && 
					acc.minutesToFinishFire <= 0 && IsServerOK())
			{
				stoppingFire = true;
				FarmService.StopFire(status =>
				{
					if (!status)
					{
						updateServerFailedTime = DateTime.Now;
					}
					stoppingFire = false;
				});
			}
		}
		
		/// <summary>
		/// Runs the stored action at most once, then drops it.
		/// </summary>
		public void DialogCallback()
		{
			if (callbackWhenFail != null)
			{
				callbackWhenFail();	
			}
			callbackWhenFail = null;	
		}

		public void Explore()
		{
			BattleService.FindPvp(ExploreCallback);
		}
		
		/// <summary>
		/// On success, opens the encounter panel for the stage of the reward bundle that has no
		/// user stage.
		/// </summary>
		void ExploreCallback(bool status)
		{
			if (status)
			{
				UsrRewardBundle bundle = ItemService.GetUsrRewardBundleWithoutUsrStage();
			
				PanelEnemyEncounteredVM.Create(bundle.cfgStageId, bundle.usrStageId);
			}
			else 
			{
				MessageVM.CreateMessage("Error", BattleService.status, "OK", null, 
					                        false, string.Empty, null, false, true);
			}
		}
		
		/// <summary>
		/// The command becomes due one second after it is queued.
		/// </summary>
		public void UpdateMine(string positionId)
		{
			updateMineList.Add(new UpdateMineCommand()
			                   {
				positionId = positionId,
				startTime = DateTime.Now + new TimeSpan(0, 0, 1)
			});
		}
		
		/// <summary>
		/// Loops over a copy so commands can be removed mid-loop. Each due building credits
		/// prodAccumulated to the resource that matches its type and restarts production at the
		/// estimated server time.
		/// </summary>
		void CheckUpdateMineList()
		{
			if (positonIdForMineUpdate.Count > 0)
			{
				return;
			}
			
			foreach (UpdateMineCommand cmd in updateMineList.ToArray())
			{
				if (cmd.startTime < DateTime.Now)
				{
					UsrBuilding building = acc.buildingDict[cmd.positionId];
					
					switch (building.thingType)
					{
						case ThingType.PowerMultiplier:
						acc.AddResource1(building.prodAccumulated);
						building.prodStartAt = TimeService.EstimatedServerTime();
						break;
						case ThingType.OreMultiplier:
						acc.AddResource2(building.prodAccumulated);
						building.prodStartAt = TimeService.EstimatedServerTime();
						break;
						case ThingType.DarkMatterMultiplier:
						acc.AddResource3(building.prodAccumulated);
						building.prodStartAt = TimeService.EstimatedServerTime();
						break;
						case ThingType.TradingFloor:
						acc.AddMoney(building.prodAccumulated);
						building.prodStartAt = TimeService.EstimatedServerTime();
						break;
					}
					
					// During the backoff, the command stays queued instead of joining the batch.
					if (IsServerOK())
					{
						positonIdForMineUpdate.Add(cmd.positionId);
						updateMineList.Remove(cmd);
					}
				}
			}	
			
			if (positonIdForMineUpdate.Count > 0)
			{
				string list = string.Join(",", positonIdForMineUpdate.ToArray());
				FarmService.UpdateProduction(list, UpdateMineCallback, false);
			}
		}
		
		/// <summary>
		/// Harvesting flags are cleared only on success. On failure, the list stays filled until
		/// the dialog's OK, which blocks new mine batches until then.
		/// </summary>
		public void UpdateMineCallback(bool status)
		{
			if (status)
			{
				foreach (string pi in positonIdForMineUpdate)
				{
					UsrBuilding building = acc.buildingDict[pi];
					building.harvesting = false;
				}
				positonIdForMineUpdate.Clear();
			}
			else
			{
				MessageVM.CreateMessage("Error", FarmService.status, "OK", () => {
					positonIdForMineUpdate.Clear();
				}, false, string.Empty, null, false, true);
			}
		}
		
		void UpdateTimeLimitedOfferIfNeeded()
		{
			if (timeLimitedOffer != null)
			{
				acc.UpdateTimeLimitedOffer(timeLimitedOffer);
			}
		}
		
		/// <summary>
		/// Only one event fetch can be in flight at a time, guarded by getEventsInProgress.
		/// </summary>
		public void GetEvents()
		{
			if (getEventsInProgress)
			{
				return;
			}
			
			getEventsInProgress = true;
			
			// With no matching entry, the default pair's Value is null, which leaves both cursors
			// empty.
			UsrUpdate update = RepositoryDao<UsrUpdate>.GetAll().FirstOrDefault(
				(e) => { return e.Value.usrGameAccountId == acc.id; }).Value;
			
			string afterAttackEvent = string.Empty;
			if (update != null && update.attackEventIds.Count > 0)
			{
				try {
					// The number after the first 18 characters is lowered by one; a suffix of 42
					// gives "UsrAttackEvent_v{version}_41". A short id or non-numeric text throws,
					// and the empty catch leaves the cursor empty.
					string last = update.attackEventIds.First().Substring(18);
					long num = long.Parse(last) - 1;
					
					afterAttackEvent = string.Format(
						"UsrAttackEvent_v{0}_{1}", UsrAttackEvent.version, num);
				}
				catch (Exception)
				{
				}
			}
			
			string afterDefendEvent = string.Empty;
			if (update != null && update.defendEventIds.Count > 0)
			{
				try {
					string last = update.defendEventIds.First().Substring(18);
					long num = long.Parse(last) - 1;
					
					// The defend cursor is built with the same attack-event prefix and version.
					afterDefendEvent = string.Format(
						"UsrAttackEvent_v{0}_{1}", UsrAttackEvent.version, num);
				}
				catch (Exception)
				{
				}
			}
			
			BattleService.GetEvents(afterAttackEvent, afterDefendEvent, 
				GetEventsCallback);
		}
		
		/// <summary>
		/// Clears the guard before anything else, so a failed fetch can be retried at once.
		/// </summary>
		void GetEventsCallback(bool status)
		{
			getEventsInProgress = false;
			
			if (!status)
			{
				MessageVM.CreateMessage("Error", BattleService.status, "OK", null, 
					                        false, string.Empty, null, false, true);
				return;
			}
			
			PanelAttackEventsVM events = 
				VMManager.ResolveSingle<PanelAttackEventsVM>(
					(e) => { return !e.closed; });
			
			if (events != null)
			{
				events.AttackEventUpdated();
			}
		}
	}
}
