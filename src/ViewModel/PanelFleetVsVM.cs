/*
 * Drives the pre-battle screen that puts the player's fleet (left map) against an enemy (right
 * map) and shows both sides' names and power, troop and battleship counts, and energy. The mode
 * comes from a parameter bundle, or is forced to DemoBattle when no bundle is given and the demo
 * battle is unfinished. LoadData builds the labels, bindings and child panels only once login is
 * done, and Login repeats it after a late login. Battle or Testbattle leads to StartBattle, which
 * turns both maps' fleets into battle positions, opens BattleSceneVM and closes this panel. Most
 * steps read the account again and read the stage id from the "CfgStageId" PlayerPrefs key.
 */
using System.Collections.Generic;
using System.Linq;
using Model;
using Model.Battle;
using Model.Game;
using UnityEngine;
using View;
using ViewModel;
using Model.Item;

namespace ViewModel {
	[ViewModel(typeof(PanelFleetVsView))]
	public class PanelFleetVsVM : BaseVM {
		/// <summary>
		/// LoadData casts these values to PanelFleetChoiceVM.Mode by number, so the explicit
		/// numbers must match that enum.
		/// </summary>
		public enum Mode {
			Normal = 0,
			Testing = 1,
			DemoBattle = 2
		}
		
		/// <summary>
		/// Create writes this into a VMBundle and the constructor reads it back through
		/// UpdateContent.
		/// </summary>
		public class Parameters {
			public Mode mode;
		}

		bool vertical = false;
		string _bcCount = "5/5";
		public string bcCount {
			get { return _bcCount; }
			set { SetProperty(ref _bcCount, value, () => bcCount); }
		}

		string _troopCount = "50/50";
		public string troopCount {
			get { return _troopCount; }
			set { SetProperty(ref _troopCount, value, () => troopCount); }
		}

		string _playerName = "playerName";
		public string playerName {
			get { return _playerName; }
			set { SetProperty(ref _playerName, value, () => playerName); }
		}

		string _playerPower = "playerPower";
		public string playerPower {
			get { return _playerPower; }
			set { SetProperty(ref _playerPower, value, () => playerPower); }
		}

		string _enemyName = "enemyName";
		public string enemyName {
			get { return _enemyName; }
			set { SetProperty(ref _enemyName, value, () => enemyName); }
		}

		string _enemyPower = "enemyPower";
		public string enemyPower {
			get { return _enemyPower; }
			set { SetProperty(ref _enemyPower, value, () => enemyPower); }
		}

		bool _battleStarted = false;
		public bool battleStarted {
			get { return _battleStarted; }
			private set {
				SetProperty(ref _battleStarted, value, () => battleStarted);
			}
		}
		
		string _energyNeeded = string.Empty;
		public string energyNeeded {
			get { return _energyNeeded; }
			private set { SetProperty(ref _energyNeeded, value, () => energyNeeded); }
		}
		
		string _energyCurrent = string.Empty;
		public string energyCurrent {
			get { return _energyCurrent; }
			private set { SetProperty(ref _energyCurrent, value, () => energyCurrent); }
		}
		
		bool _backEnabled = true;
		public bool backEnabled {
			get { return _backEnabled; }
			private set { SetProperty(ref _backEnabled, value, () => backEnabled); }
		}

		Mode _mode;
		public Mode mode {
			get { return _mode; }
			private set {
				this.SetProperty<Mode>(ref _mode, value, () => mode);
			}
		}
		
		private bool stageTest;

		/// <summary>
		/// The steps run in this order because LoadData calls ClearBindings, so the pvp-stage and
		/// energy bindings are added only after it. The energy cost is read after LoadData, so in
		/// DemoBattle it uses the demo stage id that LoadData has just stored.
		/// </summary>
		public PanelFleetVsVM(VMBundle parameterBundle = null) : base(null) {
			acc = Service.GameAccountService.GetUsrGameAccount();

			if (parameterBundle != null) {
				UpdateContent(parameterBundle.Read<Parameters>());
			} else {
				if (acc != null && !acc.DemoBattleFinished()) {
					mode = Mode.DemoBattle;
					backEnabled = false;
					PanelFadeVM.CreateFadeOut();
				}
			}
			
			LoadData(false);
			
			this.Bind(acc, g => g.pvpUsrStageId, CloseIfUsrStageExpired);
			// Holds the pvp stage id from when the panel opened, which CloseIfUsrStageExpired
			// compares against later.
			lastPvpStageId = acc.pvpUsrStageId;

			var key = PlayerPrefs.GetString("CfgStageId", string.Empty);
			iEnergyReq = Service.GameAccountService.EnergyPerBattle(key);
			energyNeeded = string.Format("-{0:N0}", iEnergyReq);
			this.Bind(acc, g => g.energy, UpdateEnergy);
			UpdateEnergy();
			
			AppVM.LoadBgm("sfx battle formation loop");
			UpdateStory();
			
			PopupVM.Add(this, Back);
		}
		
		private void UpdateEnergy() {
			energyCurrent = Language.Get("AP") + ":" + acc.energy;
		}
		
		private void UpdateStory() {
			var storyTrigger = Service.QuestService.GetStoryTrigger(true);
			if (storyTrigger != null) {
				PanelStoryVM.Create(null, storyTrigger);
			}
		}

		/// <summary>
		/// Fires on every pvpUsrStageId change. It reacts only when both the pvp and current stage
		/// ids have become empty and a pvp stage was set when the panel opened, then names that
		/// opponent and sends the player Home.
		/// </summary>
		private void CloseIfUsrStageExpired() {
			if (acc.pvpUsrStageId == string.Empty && acc.currentStageId == string.Empty && lastPvpStageId != string.Empty) {
				UsrStage opponent = RepositoryDao<UsrStage>.Get(lastPvpStageId);
				string msg = string.Format(Language.Get("{0}[{1}] escaped."), opponent.playerName, Language.Get(Service.FleetService.GetFleetName(opponent.stageType)));
				MessageVM.CreateMessage("Info", msg, "OK", () => {
					AppVM.LoadLevel("Home");
				});
			}
		}

		/// <summary>
		/// Shows troops used against the maximum, e.g. troopMax 50 and troopRemain 20 give "30/50".
		/// </summary>
		private void UpdateTroopCount() {
			Model.Game.UsrGameAccount acc = Service.GameAccountService.GetUsrGameAccount();
			troopCount = string.Format("{0}/{1}", acc.troopMax - acc.troopRemain, acc.troopMax);
		}
		
		private void UpdateBsCount() {
			Model.Game.UsrGameAccount acc = Service.GameAccountService.GetUsrGameAccount();
			bcCount = string.Format("{0}/{1}", acc.bsMax - acc.bsRemain, acc.bsMax);
		}

		/// <summary>
		/// Passed to GetPowerFromLocal so power is read for the current mode; Normal gives an empty
		/// string.
		/// </summary>
		private string ModeStr() {
			switch (mode) {
				case Mode.DemoBattle:
					return "Demo";
				case Mode.Testing:
					return "Test";
				default:
					return string.Empty;
			}
		}
		
		public void UpdateLeftData() {
			iPower = Service.FleetService.GetPowerFromLocal(fleetType, true, ModeStr());
			playerPower = string.Format("{0:N0}", iPower);
		}
		
		/// <summary>
		/// DemoBattle hides the enemy power and names the demo stage. Testing sets only the power,
		/// computed from the local fleet with false as the second argument, and leaves enemyName
		/// unchanged. Normal uses the configured stage if "CfgStageId" is set, otherwise the pvp
		/// opponent's stored fleet.
		/// </summary>
		public void UpdateRightData() {
			int power = 0;
			
			string cfgStageId = string.Empty;
			CfgStage ent = null;
			
			switch (mode) {
				case Mode.DemoBattle: {
					CfgGame game = RepositoryDao<CfgGame>.Get("1");
					cfgStageId = game.demoStageBId;
					enemyPower = "???????";

					ent = Service.BattleService.GetCfgStageById(cfgStageId);
					enemyName = ent.name;
				}
					break;

				case Mode.Testing: {
					cfgStageId = PlayerPrefs.GetString("CfgStageId", string.Empty);
					power = Service.FleetService.GetPowerFromLocal(fleetType, false, ModeStr());
					enemyPower = string.Format("{0:N0}", power);
				}
					break;
				default: {
					cfgStageId = PlayerPrefs.GetString("CfgStageId", string.Empty);
					if (cfgStageId != string.Empty) {
						ent = Service.BattleService.GetCfgStageById(cfgStageId);
						enemyName = ent.name;
						power = ent.power;
					} else {
						Model.Game.UsrGameAccount acc = Service.GameAccountService.GetUsrGameAccount();
						UsrStage stage = Service.BattleService.GetUsrStage(acc.pvpOpponentId, acc.pvpFleetType);
						if (stage != null) {
							enemyName = stage.playerName;
							// Scales each ship's power by its stack over the ship's own count,
							// multiplying before the integer division: Power 1000, stack 3, count
							// 2 give 3000 / 2 = 1500. Ships not found in the repository add
							// nothing.
							for (int i = 0; i < stage.usrShipList.Length; i++) {
								UsrShip ship = RepositoryDao<UsrShip>.Get(stage.usrShipList[i]);
								if (ship != null) {
									power += ship.Power(acc.vals) * stage.stack[i] / ship.count;
								}
							}
						}
					}

					enemyPower = string.Format("{0:N0}", power);
				}
					break;
			}
		}

		/// <summary>
		/// Bindings are cleared first so account changes during the exit, such as the pvp unlock,
		/// no longer reach this panel. The unlock runs only while a pvp stage is set.
		/// </summary>
		public void Back() {
			ClearBindings();
			Model.Game.UsrGameAccount acc = Service.GameAccountService.GetUsrGameAccount();
			if (acc.pvpUsrStageId != string.Empty) {
				Service.BattleService.UnlockPvp();
			}
			AppVM.LoadLevel("Home");
		}

		public void Battle() {
			if (battleStarted) {
				return;
			}
			// Without a login, SelectStage runs from the login callback. battleStarted is set at
			// once so further taps are ignored while login runs.
			if (!Service.GameAccountService.loginDone) {
				Instance<PanelConnectingVM>().Show();
				battleStarted = true;
				Service.GameAccountService.LoginFlow(status => {
					Instance<PanelConnectingVM>().Hide();
					PanelConnectingVM.Init();
					battleStarted = false;
					SelectStage(status);
				});
			} else {
				// Only Normal mode goes through SelectStage with its energy, shield and server
				// stage checks. Testing and DemoBattle check only that a ship is placed, then fade
				// straight into StartBattle.
				if (!battleStarted && mode == Mode.Normal) {
					SelectStage(true);
				} else {
					if (CheckInput() == false) {
						MessageVM.CreateMessage("Warning", "Your fleet must at least have one ship.", "OK");
						return;
					}
					CallWithFade(StartBattle);
				}
			}			
		}

		public void Info() {
			AppVM.LoadLevel("Battle");
		}

		public void UpdateContent(Parameters parameters) {
			mode = parameters.mode;
		}

		private string usrStageIdLeft = string.Empty;

		/// <summary>
		/// The left fleets are sorted by key before the loop; the right ones are taken in
		/// dictionary order. Only fleets with count above zero go into the battle. Every team A
		/// fleet gets usrStageIdLeft from UpdateStageCallback, while team B fleets keep their own
		/// stage ids.
		/// </summary>
		private void StartBattle() {
			PanelFleetMapVM pfmLeftVm = VMManager.ResolveSingle<PanelFleetMapVM>(e => e.side == PanelFleetMapVM.Side.Left);
			List<KeyValuePair<string, UsrFleet>> you = pfmLeftVm.posDict.OrderBy(kvp => kvp.Key).ToList();
			PanelFleetMapVM pfmRightVm = VMManager.ResolveSingle<PanelFleetMapVM>(e => e.side == PanelFleetMapVM.Side.Right);
			VMBundle vmBundle = new VMBundle();
			BattleSceneVM.Parameters parameters = new BattleSceneVM.Parameters();
			parameters.teamA = new List<UsrFleet>();
			int offset = 0;
			if (vertical) {
				foreach (KeyValuePair<string, UsrFleet> pairs in you) {
					if (pairs.Value.count > 0)
					{
						UsrFleet kkk = new UsrFleet
						{
							usrHeroId = pairs.Value.usrHeroId,
							pos = new Vector3MF(0, pairs.Value.pos.x + offset * 0.05f, pairs.Value.pos.z) * 337,
							count = pairs.Value.count,
							team = pairs.Value.team,
							cfgStageId = pairs.Value.cfgStageId,
							usrStageId = usrStageIdLeft
						};
						parameters.teamA.Add(kkk);

						offset++;
					}
				}
			} else {
				foreach (KeyValuePair<string, UsrFleet> pairs in you) {
					if (pairs.Value.count > 0)
					{
						UsrFleet kkk = new UsrFleet
						{
							usrHeroId = pairs.Value.usrHeroId,
							pos = new Vector3MF(-pairs.Value.pos.x + 4f, pairs.Value.pos.y + offset * 0.2f, pairs.Value.pos.z) * 337,
							count = pairs.Value.count,
							team = pairs.Value.team,
							cfgStageId = pairs.Value.cfgStageId,
							usrStageId = usrStageIdLeft
						};
						parameters.teamA.Add(kkk);
					}
				}
			}

			parameters.teamB = new List<UsrFleet>();
			offset = 0;
			if (vertical) {
				foreach (KeyValuePair<string, UsrFleet> pairs in pfmRightVm.posDict) {
					if (pairs.Value.count > 0) {
						UsrFleet kkk = new UsrFleet
						{
							usrHeroId = pairs.Value.usrHeroId,
							pos = new Vector3MF(0, 9f - pairs.Value.pos.x + offset * 0.05f, pairs.Value.pos.z) * 337,
							count = pairs.Value.count,
							team = pairs.Value.team,
							cfgStageId = pairs.Value.cfgStageId,
							usrStageId = pairs.Value.usrStageId
						};

						parameters.teamB.Add(kkk);

						offset++;
					}
				}
			} else {
				foreach (KeyValuePair<string, UsrFleet> pairs in pfmRightVm.posDict) {
					if (pairs.Value.count > 0) {
						UsrFleet kkk = new UsrFleet {
							usrHeroId = pairs.Value.usrHeroId,
							pos = new Vector3MF(-pairs.Value.pos.x + 4f, pairs.Value.pos.y + offset * 0.2f, pairs.Value.pos.z) * 337,
							count = pairs.Value.count,
							team = pairs.Value.team,
							cfgStageId = pairs.Value.cfgStageId,
							usrStageId = pairs.Value.usrStageId
						};

						parameters.teamB.Add(kkk);
					}
				}
			}
			// stageTest wins over mode, so Testbattle always starts a StageTest battle.
			if (stageTest) {
				parameters.mode = BattleSceneVM.Mode.StageTest;
			} else if (mode == Mode.Testing) {
				parameters.mode = BattleSceneVM.Mode.ManualTest;
			} else if (mode == Mode.DemoBattle) {
				parameters.mode = BattleSceneVM.Mode.DemoBattle;
			} else {
				parameters.mode = BattleSceneVM.Mode.Normal;
			}

			vmBundle.Write(parameters);
			BaseVM.CreateViewModel<BattleSceneVM>(vmBundle);

			// Set before closing so any further Battle call returns at once.
			battleStarted = true;

			this.Close();

			if (panelFleetChoiceVm != null) {
				panelFleetChoiceVm.Hide();
			}
			Hide();
		}
		
		/// <summary>
		/// True as soon as any left-side fleet has at least one unit; an empty map gives false.
		/// </summary>
		private bool CheckInput() {
			PanelFleetMapVM pfmLeftVm = VMManager.ResolveSingle<PanelFleetMapVM>(e => e.side == PanelFleetMapVM.Side.Left);
			foreach (KeyValuePair<string, UsrFleet> pairs in pfmLeftVm.posDict) {
				if (pairs.Value.count > 0) {
					return true;
				}
			}
			return false;
		}
		
		private int iPower;
		private int iEnergyReq;
		/// <summary>
		/// iEnergyReq is set only in the constructor, from the stage id stored at that time.
		/// </summary>
		public bool CheckEnergy() {
			return this.acc.energy >= iEnergyReq;
		}

		/// <summary>
		/// Order of checks: a placed ship, then enough energy (otherwise the refill popup opens and
		/// is kept in popupVm so Dispose can close it), then login. When loginDone is false,
		/// nothing happens once the checks pass.
		/// </summary>
		public void SelectStage(bool loginDone) {
			if (CheckInput() == false) {
				MessageVM.CreateMessage("Warning", "Your fleet must at least have one ship.", "OK");
				return;
			}
			
			if (!CheckEnergy()) {
				VMBundle vmBundle = new VMBundle();
				PanelUseConsumableVM.Parameters parameters;
				parameters = new PanelUseConsumableVM.Parameters {
					thingType = ThingType.RefillEnergy
				};
				vmBundle.Write(parameters);
				
				popupVm = CreateViewModel<PanelUseConsumableVM>(vmBundle);
				return;
			}
			
			if (loginDone) {
				// Attacking a pvp target while the shield is on first asks for confirmation; OK
				// runs BattleFlow and Cancel does nothing.
				if (acc.pvpUsrStageId != string.Empty && acc.IsShieldOn()) {
					MessageVM.CreateMessage("Notice",
						"If you attack another player now, your shield will end immediately. Are you sure to attack now?",
						"OK", BattleFlow, true, "Cancel");
				} else {
					BattleFlow();
				}
			}
		}
		
		private string lastPvpStageId = string.Empty;

		/// <summary>
		/// Sends the current fleet to the server as a user stage; the outcome comes back through
		/// UpdateStageCallback.
		/// </summary>
		private void BattleFlow() {
			Service.FleetService.UpdateUsrStage(fleetType.ToString(), 0, string.Empty, false, UpdateStageCallback);
		}

		/// <summary>
		/// On failure the service status is shown with a Retry that reruns BattleFlow. On success
		/// the new stage's repoId becomes usrStageIdLeft before StartBattle runs after the fade,
		/// and the start is logged with the last computed power. AutoPlayVM learns the result in
		/// both cases.
		/// </summary>
		private void UpdateStageCallback(bool status) {
			if (!status) {
				MessageVM.CreateMessage("Error", Service.FleetService.status, "Retry", BattleFlow, true, "Cancel");
			} else {
				usrStageIdLeft = acc.stageDict[fleetType.ToString()].repoId;
				CallWithFade(StartBattle, true, true, 0.15f, 0.4f);
				Service.AnalyticsService.LogEventBattleStart(iPower);
			}
			
			BaseVM.Instance<AutoPlayVM>(true).StartBattleCallback(status);

		}

		/// <summary>
		/// Moves the stored stage number up and clamps it to 1 through the number of configured
		/// stages; the default "0" becomes 1. UpdateRightData reads "CfgStageId" rather than this
		/// key, so the "current stage" label it sets here may be replaced.
		/// </summary>
		public void NextStage() {
			int stage = int.Parse(PlayerPrefs.GetString("currentStage", "0"));
			stage = Mathf.Clamp(stage + 1, 1, RepositoryDao<CfgStage>.GetAll().Count);
			PlayerPrefs.SetString("currentStage", stage.ToString());
			enemyName = "current stage: " + stage;
			
			PanelFleetMapVM pfmVm = VMManager.ResolveSingle<PanelFleetMapVM>(e => !e.closed && e.side == PanelFleetMapVM.Side.Right);
			if (pfmVm != null) {
				pfmVm.LoadCfgStage(stage + string.Empty);
			}
			
			UpdateRightData();
		}

		/// <summary>
		/// Same as NextStage going down; from 1, stage 0 clamps back to 1.
		/// </summary>
		public void PrevStage() {
			int stage = int.Parse(PlayerPrefs.GetString("currentStage", "0"));
			stage = Mathf.Clamp(stage - 1, 1, RepositoryDao<CfgStage>.GetAll().Count);
			PlayerPrefs.SetString("currentStage", stage.ToString());
			enemyName = "current stage: " + stage;
			
			PanelFleetMapVM pfmVm = VMManager.ResolveSingle<PanelFleetMapVM>(e => !e.closed && e.side == PanelFleetMapVM.Side.Right);
			if (pfmVm != null) {
				pfmVm.LoadCfgStage(stage + string.Empty);
			}
			
			UpdateRightData();
		}

		/// <summary>
		/// Clears the saved local fleet map and the left map, resets troop and battleship remains,
		/// refreshes every label and resets the fleet-choice panel.
		/// </summary>
		public void Clear() {
			Service.FleetService.RemoveFleetMapFromLocal(fleetType);
			PanelFleetMapVM pfmVm = VMManager.ResolveSingle<PanelFleetMapVM>(e => e.side == PanelFleetMapVM.Side.Left);
			if (pfmVm != null) {
				pfmVm.RemoveAll();
			}
			acc.InitTroopNBsRemain();
			UpdateLeftData();
			UpdateRightData();
			UpdateTroopCount();
			UpdateBsCount();
			
			PanelFleetChoiceVM pfcVm = VMManager.ResolveSingle<PanelFleetChoiceVM>();
			if (pfcVm != null) {
				pfcVm.Reset();
			}
		}

		/// <summary>
		/// LoadData clears all bindings, so the pvp-stage and energy bindings are added again
		/// afterwards, and only if login actually succeeded.
		/// </summary>
		public void Login() {
			if (!Service.GameAccountService.loginDone) {
				Instance<PanelConnectingVM>().Show();
				Service.GameAccountService.LoginFlow(status => {
					Instance<PanelConnectingVM>().Hide();
					PanelConnectingVM.Init();
					LoadData(status);
					if (Service.GameAccountService.loginDone) {
						this.Bind(acc, g => g.pvpUsrStageId, CloseIfUsrStageExpired);
						this.Bind(acc, g => g.energy, UpdateEnergy);
						UpdateEnergy();
					}
				});
			}
		}
		
		/// <summary>
		/// Does nothing until login is done. Each branch clears bindings before adding its own, so
		/// a second call does not leave duplicate bindings.
		/// </summary>
		private void LoadData(bool status) {
			if (Service.GameAccountService.loginDone) {
				if (mode == Mode.Normal) {
					ClearBindings();
					// Removes and then rebuilds the local fleet map from the account.
					Service.FleetService.RemoveFleetMapFromLocal(fleetType);
					Service.FleetService.UpdateFleetMapToLocal(fleetType);
					Model.Game.UsrGameAccount acc = Service.GameAccountService.GetUsrGameAccount();
					acc.InitTroopNBsRemain();
					Bind(acc, g => g.troopRemain, UpdateTroopCount);
					Bind(acc, g => g.troopMax, UpdateTroopCount);
					Bind(acc, g => g.bsRemain, UpdateBsCount);
					Bind(acc, g => g.bsMax, UpdateBsCount);
					playerName = Service.GameAccountService.GetUsrGameAccount().name;
					
					UpdateLeftData();
					UpdateRightData();
					UpdateTroopCount();
					UpdateBsCount();

					panelFleetChoiceVm = PanelFleetChoiceVM.Create(fleetType, (PanelFleetChoiceVM.Mode)mode);
					fleetMapVm = FleetMapVM.Create(fleetType, (mode != Mode.Normal));
				} else if (mode == Mode.DemoBattle) {
					// Stores the demo stage as "CfgStageId" so the energy cost, UpdateRightData
					// and EnemyDetail read it later. iPower is not recomputed here, so the player
					// power shows its last value, 0 if never set. No fleet-choice panel is created
					// in this mode.
					var game = RepositoryDao<CfgGame>.Get("1");
					PlayerPrefs.SetString("CfgStageId", game.demoStageBId);

					ClearBindings();
					Model.Game.UsrGameAccount acc = Service.GameAccountService.GetUsrGameAccount();
					acc.InitTroopNBsRemain();
					Bind(acc, g => g.troopRemain, UpdateTroopCount);
					Bind(acc, g => g.troopMax, UpdateTroopCount);
					Bind(acc, g => g.bsRemain, UpdateBsCount);
					Bind(acc, g => g.bsMax, UpdateBsCount);
					playerName = Service.GameAccountService.GetUsrGameAccount().name;
					playerPower = string.Format("{0:N0}", iPower);

					UpdateRightData();
					UpdateTroopCount();
					UpdateBsCount();
					fleetMapVm = FleetMapVM.Create(fleetType, (mode != Mode.Normal));
				} else {
					// Testing mode only rebuilds the child panels; its labels are set elsewhere.
					ClearBindings();
					panelFleetChoiceVm = PanelFleetChoiceVM.Create(fleetType, (PanelFleetChoiceVM.Mode)mode);
					fleetMapVm = FleetMapVM.Create(fleetType, (mode != Mode.Normal));
				}
			}
		}

		public static PanelFleetVsVM Create(Mode kMode) {
			VMBundle vmBundle = new VMBundle();
			Parameters parameters = new Parameters {
				mode = kMode
			};
			vmBundle.Write(parameters);
			return CreateViewModel<PanelFleetVsVM>(vmBundle);
		}
		
		/// <summary>
		/// Skips the ship, energy and login checks and starts the battle at once, without a fade.
		/// </summary>
		public void Testbattle() {
			stageTest = true;
			mode = Mode.Testing;
			StartBattle();
		}
		
		private BaseVM popupVm;
		private BaseVM enemyDetailVm;
		
		/// <summary>
		/// Works as a toggle: closes the open enemy panel, otherwise opens one for the configured
		/// stage, or failing that for the first reward bundle's user stage if it has one.
		/// </summary>
		public void EnemyDetail() {
			if (enemyDetailVm != null) {
				enemyDetailVm.Close();
				enemyDetailVm = null;
			} else {
				var cfgStageId = PlayerPrefs.GetString("CfgStageId", string.Empty);
				if (cfgStageId != string.Empty) {
					PanelEnemyEncounteredExVM pee = PanelEnemyEncounteredExVM.Create(cfgStageId, string.Empty, null, false);
					enemyDetailVm = pee;
				} else {
					UsrRewardBundle bundle = Service.ItemService.GetFirstUsrRewardBundle();
					if (bundle != null && bundle.usrStageId != string.Empty) {
						PanelEnemyEncounteredExVM pee = PanelEnemyEncounteredExVM.Create(string.Empty, bundle.usrStageId, null, false);
						enemyDetailVm = pee;
					}
				}
			}
		}

		/// <summary>
		/// Resets troop and battleship remains, closes every child panel this view model holds, and
		/// removes the back handler added in the constructor before the base dispose runs.
		/// </summary>
		public override void Dispose() {
			Model.Game.UsrGameAccount acc = Service.GameAccountService.GetUsrGameAccount();
			if (acc != null) {
				acc.InitTroopNBsRemain();
			}
			if (panelFleetChoiceVm != null) {
				panelFleetChoiceVm.Close();
			}
			if (fleetMapVm != null) {
				fleetMapVm.Close();
			}
			if (popupVm != null) {
				popupVm.Close();
			}
			if (enemyDetailVm != null) {
				enemyDetailVm.Close();
			}
			PopupVM.Remove(this);
			base.Dispose();
		}

		FleetType fleetType = FleetType.Offense1;
		PanelFleetChoiceVM panelFleetChoiceVm;
		FleetMapVM fleetMapVm;
		Model.Game.UsrGameAccount acc;
		
		/// <summary>
		/// Restores the last formation on both the open left map and the open fleet-choice panel,
		/// if they exist.
		/// </summary>
		public void LastForm() {
			PanelFleetMapVM pfmvm = VMManager.ResolveSingle<PanelFleetMapVM>(e => !e.closed && e.side == PanelFleetMapVM.Side.Left);
			if (pfmvm != null) {
				pfmvm.LastForm();
			}
			PanelFleetChoiceVM pfvm = VMManager.ResolveSingle<PanelFleetChoiceVM>(e => !e.closed);
			if (pfvm != null) {
				pfvm.LastForm();
			}
		}
		
		/// <summary>
		/// Looks up any open FleetMapVM rather than the fleetMapVm field.
		/// </summary>
		public void ScrollFleetMap() {
			FleetMapVM fleetMapVm = VMManager.ResolveSingle<FleetMapVM>(e => !e.closed);
			if (fleetMapVm != null) {
				fleetMapVm.ScrollNow();
			}
		}
	}
}
