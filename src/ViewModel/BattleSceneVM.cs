/*
 * Runs one battle scene as a view model. The constructor reads the teams and mode from a bundle,
 * picks the scene name from the player's planet config and starts the battle audio. It then calls
 * CreateBattleAssets, which builds a GBattle and one view model per character, plus the control
 * panel, the cameras and the intro, and preloads effect prefabs into the "StageEffects" pool. The
 * battle's gameState is mirrored into this view model's gameState, and each change runs
 * UpdateGameState. On Victory or Defeat that method stops the audio and hands off by mode to an
 * ending panel, the demo-finish service or a test reload. Update drives the battle every frame,
 * and Dispose closes the child view models and removes the effect pools this class created.
 */
using Model;
using Model.Character;
using Model.Battle;
using Service;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using System;
using View;
using PathologicalGames;
using Newtonsoft.Json;
using Model.Atlas;
using Model.Game;

namespace ViewModel
{
    /// <summary>
    /// Battle scene view model. Its view type is BattleSceneView, and it owns the GBattle model for
    /// the lifetime of the scene.
    /// </summary>
    [ViewModel(typeof(BattleSceneView))]
    public class BattleSceneVM : BaseVM
    {
        /// <summary>
        /// Payload read from the constructor's VMBundle. UpdateContent copies teamA, teamB,
        /// mainTeam and mode out of it.
        /// </summary>
        public class Parameters
        {
            public List<UsrFleet> teamA;
            public List<UsrFleet> teamB;
            public Team mainTeam;
            public string teamBCfgStageId;
            public BattleSceneVM.Mode mode;
        }

        /// <summary>
        /// Decides what happens when the battle ends. Normal shows the ending panel, DemoBattle
        /// reports to BattleService, and the other two log the result and reload a test level.
        /// </summary>
        public enum Mode
        {
            Normal,
            StageTest,
            ManualTest,
            DemoBattle
        }

        /// <summary>
        /// Backing field of gameState. After CreateBattleAssets it holds a copy of the battle's own
        /// state.
        /// </summary>
        private GameState _gameState;

        /// <summary>
        /// Holds one BattleCharVM per character, keyed by GCharacter.objectId. GetChar and
        /// PreparePool read it.
        /// </summary>
        private Dictionary<int, BattleCharVM> _charDict = new Dictionary<int, BattleCharVM>();

        /// <summary>
        /// Holds one BattleCharUIVM per character, using the same objectId keys as _charDict.
        /// </summary>
        private Dictionary<int, BattleCharUIVM> _charUIDict = new Dictionary<int, BattleCharUIVM>();

        /// <summary>
        /// Maps a prefab name to its preload count. AddToPool fills it and keeps every count at 20
        /// or less.
        /// </summary>
        private Dictionary<string, int> effectDict;

        /// <summary>
        /// Holds only the prefab pools that PreparePool created, so ClearEffectPool removes those
        /// and leaves pre-existing ones alone.
        /// </summary>
        private Dictionary<string, PrefabPool> effectPoolDict;

        /// <summary>
        /// Set by UpdateContent before CreateBattleAssets, because GBattle is built from these
        /// lists.
        /// </summary>
        public List<UsrFleet> teamA;

        public List<UsrFleet> teamB;

        private Team _mainTeam;

        private BattleSceneVM.Mode _mode;

        private bool _manualTest;

        private bool _demoBattle;

        private string _scene;

        /// <summary>
        /// StartBattle raises a change notification for this property to signal that the battle has
        /// started.
        /// </summary>
        private bool _updateShipPosition;

        /// <summary>
        /// Simulation model created in CreateBattleAssets. Most public methods here just forward to
        /// it.
        /// </summary>
        private GBattle battle;

        /// <summary>
        /// Looping battle sound effect. It is stopped by Close and when the battle reaches Victory
        /// or Defeat.
        /// </summary>
        private AudioVM battleLoopAudioVm;

        /// <summary>
        /// Set by UpdateAudio, which makes it true only while the state is Active or Ultimate.
        /// </summary>
        private bool playing;

        /// <summary>
        /// SetProperty raises a change notification. BindValue in CreateBattleAssets writes the
        /// battle's state through this private setter.
        /// </summary>
        public GameState gameState
        {
            get
            {
                return this._gameState;
            }
            private set
            {
                base.SetProperty<GameState>(ref this._gameState, value, () => this.gameState);
            }
        }

        /// <summary>
        /// The setter is not used when the dictionary is filled in place. That is why
        /// CreateBattleAssets raises the change notification by hand.
        /// </summary>
        public Dictionary<int, BattleCharVM> charDict
        {
            get
            {
                return this._charDict;
            }
            private set
            {
                base.SetProperty<Dictionary<int, BattleCharVM>>(ref this._charDict, value, () => this.charDict);
            }
        }

        public Dictionary<int, BattleCharUIVM> charUIDict
        {
            get
            {
                return this._charUIDict;
            }
            private set
            {
                base.SetProperty<Dictionary<int, BattleCharUIVM>>(ref this._charUIDict, value, () => this.charUIDict);
            }
        }

        public Team mainTeam
        {
            get
            {
                return this._mainTeam;
            }
            private set
            {
                base.SetProperty<Team>(ref this._mainTeam, value, () => this.mainTeam);
            }
        }

        public BattleSceneVM.Mode mode
        {
            get
            {
                return this._mode;
            }
            private set
            {
                base.SetProperty<BattleSceneVM.Mode>(ref this._mode, value, () => this.mode);
            }
        }

        public bool manualTest
        {
            get
            {
                return this._manualTest;
            }
            private set
            {
                base.SetProperty<bool>(ref this._manualTest, value, () => this.manualTest);
            }
        }

        public bool demoBattle
        {
            get
            {
                return this._demoBattle;
            }
            private set
            {
                base.SetProperty<bool>(ref this._demoBattle, value, () => this.demoBattle);
            }
        }

        public string scene
        {
            get
            {
                return this._scene;
            }
            private set
            {
                base.SetProperty<string>(ref this._scene, value, () => this.scene);
            }
        }

        public bool updateShipPosition
        {
            get
            {
                return this._updateShipPosition;
            }
            private set
            {
                base.SetProperty<bool>(ref this._updateShipPosition, value, () => this.updateShipPosition);
            }
        }

        /// <summary>
        /// The order of steps matters. UpdateContent must run before CreateBattleAssets so GBattle
        /// gets the teams, and with a null bundle the teams stay null. The effect dictionaries must
        /// exist before PreparePool writes into them.
        /// </summary>
        public BattleSceneVM(VMBundle parameterBundle = null) : base(parameterBundle)
        {
            if (parameterBundle != null)
            {
                this.UpdateContent(parameterBundle.Read<BattleSceneVM.Parameters>());
            }
            // These must be created before CreateBattleAssets, because PreparePool fills both.
            this.effectDict = new Dictionary<string, int>();
            this.effectPoolDict = new Dictionary<string, PrefabPool>();
            UsrGameAccount usrGameAccount = Service.GameAccountService.GetUsrGameAccount();
            // A stored "battle planet" preference takes priority, otherwise the account's current
            // planet is used.
            string @string = PlayerPrefs.GetString("battle planet", usrGameAccount.currentPlanetId);
            CfgPlanet cfgPlanet = RepositoryDao<CfgPlanet>.Get(@string);
            // The number is zero-padded to two digits, so system 3 gives "scene03" and system 12
            // gives "scene12".
            this.scene = string.Format("scene{0:D2}", cfgPlanet.system);
            // Starting value only. The binding set up in CreateBattleAssets replaces it with the
            // battle's state.
            this.gameState = GameState.Lobby;
            // Loaded before CreateBattleAssets so the field is set before any state change or
            // Close can touch it.
            this.battleLoopAudioVm = AppVM.LoadBgm("sfx battle loop", 0f, 0f, 1f, false, false, true, 1f);
            this.CreateBattleAssets();
            // Other background music is faded out before the battle music is loaded.
            AppVM.FadeOutAllBgm();
            AppVM.LoadBgm("bgm battle", 5f, 2f, 0.8f, true, true, false, 1f);
        }

        /// <summary>
        /// Only copies values. A battle that was already built keeps the teams it was created with.
        /// </summary>
        public void UpdateContent(BattleSceneVM.Parameters parameters)
        {
            this.teamA = parameters.teamA;
            this.teamB = parameters.teamB;
            this.mainTeam = parameters.mainTeam;
            this.mode = parameters.mode;
        }

        /// <summary>
        /// Silences the battle loop before the base close runs.
        /// </summary>
        public override void Close()
        {
            this.battleLoopAudioVm.play = false;
            base.Close();
        }

        public void CreateBattleAssets()
        {
            this.battle = new GBattle(this.teamA, this.teamB, this.mainTeam);
            if (this.mode == BattleSceneVM.Mode.StageTest)
            {
                string text = "Team Left UsrHero:";
                foreach (UsrFleet current in this.teamA)
                {
                    text += string.Format("{0} ", current.usrHeroId);
                }
                text = "Team Right UsrHero:";
                foreach (UsrFleet current2 in this.teamB)
                {
                    text += string.Format("{0} ", current2.usrHeroId);
                }
            }
            // Each team gets its character and UI view models. PreparePool below depends on
            // charDict being filled first.
            this.CreateBattleCharVM(this.battle.teamAList, this.battle);
            this.CreateBattleCharVM(this.battle.teamBList, this.battle);
            BaseVM.CreateViewModel<BattleCharMidpointVM>(null);
            // The control panel is given only team A's characters.
            this.CreateBattleControlVM(this.battle.teamAList, this.battle);
            this.CreateShipCamera(Team.TeamA);
            this.CreateShipCamera(Team.TeamB);
            BaseVM.CreateViewModel<BattleIntroVM>(null);
            // Must run after CreateBattleCharVM, because it walks charDict to find the skills to
            // preload.
            this.PreparePool();
            // charDict was filled in place without going through its setter, so listeners are
            // notified here.
            this.OnPropertyChanged<Dictionary<int, BattleCharVM>>(() => this.charDict);
            // BindValue copies the battle's gameState into this.gameState. Bind runs
            // UpdateGameState on each change, and that method reads the copied value, not the
            // battle's.
            this.BindValue<GBattle, GameState>(this.battle, (GBattle b) => b.gameState, () => this.gameState);
            this.Bind<GBattle, GameState>(this.battle, (GBattle b) => b.gameState, new EventDelegate.Callback(this.UpdateGameState));
        }

        public void StartIntro()
        {
            this.battle.StartIntro();
        }

        /// <summary>
        /// Starts combat and turns on the battle UI and skill buttons.
        /// </summary>
        public void StartBattle()
        {
            this.battle.StartBattle();
            this.battle.ToggleUI(true);
            this.battle.ToggleSkillButtons(true);
            this.OnPropertyChanged<bool>(() => this.updateShipPosition);
        }

        /// <summary>
        /// Reports the final state, Victory or Defeat, when called from UpdateGameState.
        /// </summary>
        private void SendBattleEvent()
        {
            Service.AnalyticsService.LogEventBattleComplete(this.gameState);
        }

        /// <summary>
        /// Asks BattleService to finish the demo. The error message also uses this method as its
        /// Retry action, so a failure can be retried any number of times.
        /// </summary>
        private void EndDemoBattle()
        {
            Service.BattleService.DemoBattleFinished(new Action<bool>(this.DemoBattleFinishedCallback));
        }

        /// <summary>
        /// On success, the demo transition panel appears after a 2 second delay. On failure, an
        /// error message shows BattleService.status with a Retry button.
        /// </summary>
        public void DemoBattleFinishedCallback(bool status)
        {
            if (status)
            {
                AppVM.CallCoroutine(delegate
                {
                    PanelDemoBattleTransitionVM.Create();
                }, 2f);
            }
            else
            {
                MessageVM.CreateMessage("Error", Service.BattleService.status, "Retry", new EventDelegate.Callback(this.EndDemoBattle), false, string.Empty, null, false, true);
            }
        }

        /// <summary>
        /// Only Victory and Defeat trigger anything, and every other state is ignored. The two
        /// branches differ only in the sound effect they play.
        /// </summary>
        private void UpdateGameState()
        {
            GameState gameState = this.gameState;
            if (gameState != GameState.Victory)
            {
                if (gameState == GameState.Defeat)
                {
                    // Time.timeScale is global in Unity. Resetting it to 1 makes the ending and
                    // later scenes run at normal speed whatever speed the battle used.
                    Time.timeScale = 1f;
                    AppVM.FadeOutAllBgm();
                    AppVM.PlaySfx("sfx battle defeated loop");
                    this.SendBattleEvent();
                    this.battleLoopAudioVm.play = false;
                    // Closes any ultimate overlay that is still open so it does not cover the
                    // ending.
                    this.CloseBattleUltimate();
                    // Normal shows the ending panel and DemoBattle reports to the service.
                    // StageTest and ManualTest both go to EndTest.
                    if (this.mode == BattleSceneVM.Mode.Normal)
                    {
                        this.CreateBattleEndingPanel();
                    }
                    else if (this.mode == BattleSceneVM.Mode.DemoBattle)
                    {
                        this.EndDemoBattle();
                    }
                    else
                    {
                        this.EndTest();
                    }
                }
            }
            else
            {
                Time.timeScale = 1f;
                AppVM.FadeOutAllBgm();
                AppVM.PlaySfx("sfx victory");
                this.SendBattleEvent();
                this.battleLoopAudioVm.play = false;
                this.CloseBattleUltimate();
                if (this.mode == BattleSceneVM.Mode.Normal)
                {
                    this.CreateBattleEndingPanel();
                }
                else if (this.mode == BattleSceneVM.Mode.DemoBattle)
                {
                    this.EndDemoBattle();
                }
                else
                {
                    this.EndTest();
                }
            }
        }

        /// <summary>
        /// Logs the result, then reloads the test level for the mode. When called from
        /// UpdateGameState the state is always Victory or Defeat, and Normal or DemoBattle would
        /// reload nothing here.
        /// </summary>
        private void EndTest()
        {
            if (this.gameState == GameState.Victory)
            {
                Logging.Append("Win");
            }
            else if (this.gameState == GameState.Defeat)
            {
                Logging.Append("Lose");
            }
            else
            {
                Logging.Append("Strange: current state:" + this.gameState);
            }
            if (this.mode == BattleSceneVM.Mode.StageTest)
            {
                AppVM.LoadLevel("StageTest", true, true);
            }
            else if (this.mode == BattleSceneVM.Mode.ManualTest)
            {
                AppVM.LoadLevel("BattleBalance", true, true);
            }
        }

        public void GoToBattle()
        {
            AppVM.LoadLevel("Battle", true, true);
        }

        /// <summary>
        /// Finds a BattleUltimateVM that has not been closed yet. It returns null, and nothing
        /// happens, when none is open.
        /// </summary>
        private void CloseBattleUltimate()
        {
            BattleUltimateVM battleUltimateVM = VMManager.ResolveSingle<BattleUltimateVM>((BattleUltimateVM e) => !e.closed);
            if (battleUltimateVM != null)
            {
                battleUltimateVM.Close();
            }
        }

        /// <summary>
        /// Passes the battle and the character from GetEndingCharacter to a new BattleEndingVM.
        /// </summary>
        private void CreateBattleEndingPanel()
        {
            BattleEndingVM.Parameters data = new BattleEndingVM.Parameters
            {
                battle = this.battle,
                character = this.battle.GetEndingCharacter()
            };
            VMBundle bundle = new VMBundle();
            bundle.Write<BattleEndingVM.Parameters>(data);
            BaseVM.CreateViewModel<BattleEndingVM>(bundle);
        }

        /// <summary>
        /// CreateBattleAssets calls this once for each team, giving one intro cutscene view model
        /// per side.
        /// </summary>
        private void CreateShipCamera(Team _team)
        {
            VMBundle bundle = new VMBundle();
            BattleIntroCutsceneVM.Parameters data = new BattleIntroCutsceneVM.Parameters
            {
                team = _team
            };
            bundle.Write<BattleIntroCutsceneVM.Parameters>(data);
            BaseVM.CreateViewModel<BattleIntroCutsceneVM>(bundle);
        }

        private void CreateBattleControlVM(List<GCharacter> _charList, GBattle battle)
        {
            VMBundle bundle = new VMBundle();
            PanelBattleControlVM.Parameters data = new PanelBattleControlVM.Parameters
            {
                gCharacters = _charList.ToArray(),
                gBattle = battle
            };
            bundle.Write<PanelBattleControlVM.Parameters>(data);
            BaseVM.CreateViewModel<PanelBattleControlVM>(bundle);
        }

        /// <summary>
        /// Creates a character view model and a UI view model for each character in the list.
        /// Assigning with the indexer means a repeated objectId replaces the earlier entry instead
        /// of throwing. The fleet counter starts at 0 on each call, so numbering is per list.
        /// </summary>
        private void CreateBattleCharVM(List<GCharacter> _charList, GBattle battle)
        {
            int num = 0;
            foreach (GCharacter current in _charList)
            {
                VMBundle vMBundle = new VMBundle();
                BattleCharVM.Parameters data = new BattleCharVM.Parameters
                {
                    character = current,
                    battle = battle
                };
                data = new BattleCharVM.Parameters
                {
                    character = current,
                    battle = battle
                };
                vMBundle.Write<BattleCharVM.Parameters>(data);
                BattleCharVM value = BaseVM.CreateViewModel<BattleCharVM>(vMBundle);
                this.charDict[current.objectId] = value;
                vMBundle = new VMBundle();
                BattleCharUIVM.Parameters data2;
                // Only team A characters with the classType bit of value 16 get a running fleet
                // number, and the rest get 0. For example, if a team A list's first and third
                // characters have that bit and the second does not, they get 1, 0 and 2.
                if (current.team == Team.TeamA && ((int)current.classType & 16) > 0)
                {
                    num++;
                    data2 = new BattleCharUIVM.Parameters
                    {
                        gCharacter = current,
                        fleetNo = num
                    };
                }
                else
                {
                    data2 = new BattleCharUIVM.Parameters
                    {
                        gCharacter = current,
                        fleetNo = 0
                    };
                }
                vMBundle.Write<BattleCharUIVM.Parameters>(data2);
                BattleCharUIVM value2 = BaseVM.CreateViewModel<BattleCharUIVM>(vMBundle);
                this.charUIDict[current.objectId] = value2;
            }
        }

        /// <summary>
        /// Looks the id up in charDict, which is keyed by objectId. It returns null when the id is
        /// missing.
        /// </summary>
        public GCharacter GetChar(int _photonId)
        {
            BattleCharVM battleCharVM;
            this.charDict.TryGetValue(_photonId, out battleCharVM);
            GCharacter result;
            if (battleCharVM != null)
            {
                result = battleCharVM.character;
            }
            else
            {
                result = null;
            }
            return result;
        }

        public void AnimateUltimate(GCharacter _character)
        {
            this.battle.AnimateUltimate(_character);
        }

        public void EndUltimate()
        {
            this.battle.EndUltimateAnimation();
        }

        /// <summary>
        /// Works in two passes. The first collects prefab names and counts into effectDict from
        /// each character's three skills and its buffs' trigger actions. The second loads each
        /// prefab and creates a pool for it. The cast means every character in charDict must be a
        /// GShip.
        /// </summary>
        private void PreparePool()
        {
            foreach (KeyValuePair<int, BattleCharVM> current in this.charDict)
            {
                GCharacter character = current.Value.character;
                GShip gShip = (GShip)character;
                if (gShip.basicSkill != null)
                {
                    this.AddPrefabToPool(gShip.basicSkill.gAction);
                }
                if (gShip.advSkill != null)
                {
                    this.AddPrefabToPool(gShip.advSkill.gAction);
                }
                if (gShip.ultimateSkill != null)
                {
                    this.AddPrefabToPool(gShip.ultimateSkill.gAction);
                }
                foreach (GBuff current2 in character.buffList)
                {
                    if (current2.triggerAction != null)
                    {
                        this.AddPrefabToPool(current2.triggerAction);
                    }
                }
            }
            // Each name is looked up in AttackSets, then Status, then the Effects root, and the
            // first match wins. Names not found in any folder are skipped.
            string text = "05_Prefabs/Effects/AttackSets/";
            string text2 = "05_Prefabs/Effects/Status/";
            string text3 = "05_Prefabs/Effects/";
            foreach (KeyValuePair<string, int> current3 in this.effectDict)
            {
                Transform transform = (Transform)Resources.Load(text + current3.Key, typeof(Transform));
                if (transform == null)
                {
                    transform = (Transform)Resources.Load(text2 + current3.Key, typeof(Transform));
                }
                if (transform == null)
                {
                    transform = (Transform)Resources.Load(text3 + current3.Key, typeof(Transform));
                }
                if (!(transform == null))
                {
                    // Prefabs that already have a pool in StageEffects are skipped, so they are
                    // neither registered twice nor recorded in effectPoolDict.
                    if (!PoolManager.Pools["StageEffects"].prefabs.ContainsKey(current3.Key) && transform != null)
                    {
                        PrefabPool prefabPool = new PrefabPool(transform);
                        // The preload count is the total from effectDict, which is never more than
                        // 20.
                        prefabPool.preloadAmount = current3.Value;
                        PoolManager.Pools["StageEffects"].CreatePrefabPool(prefabPool);
                        this.effectPoolDict.Add(current3.Key, prefabPool);
                    }
                }
            }
        }

        /// <summary>
        /// Removes only the pools this class created, and only if the StageEffects pool still
        /// exists. The tracking dictionary is cleared either way.
        /// </summary>
        private void ClearEffectPool()
        {
            if (PoolManager.Pools.ContainsKey("StageEffects"))
            {
                foreach (KeyValuePair<string, PrefabPool> current in this.effectPoolDict)
                {
                    PoolManager.Pools["StageEffects"].RemovePrefabPool(current.Value);
                }
            }
            this.effectPoolDict.Clear();
        }

        /// <summary>
        /// Adds preload counts for an action's prefabs, then follows nextAction, nextActionOnFail
        /// and the trigger action of any buff it adds. These chains are followed until null, so
        /// they must end. The multiplier depends on the position. For example, frequency 3 with
        /// AllOpp gives pName and eName 30 each, capped to 20, and each sName 3.
        /// </summary>
        private void AddPrefabToPool(GBattleAction b)
        {
            if (b != null)
            {
                ActionPos position = b.position;
                switch (position)
                {
                    // All targets: main and end prefabs get ten times the frequency, and secondary
                    // prefabs get five times.
                    case ActionPos.All:
                        this.AddToPool(b.pName, b.frequency * 10);
                        this.AddToPool(b.eName, b.frequency * 10);
                        if (b.sName != null)
                        {
                            string[] sName = b.sName.ToArray();
                            for (int i = 0; i < sName.Length; i++)
                            {
                                string prefabName = sName[i];
                                this.AddToPool(prefabName, 5 * b.frequency);
                            }
                        }
                        break;
                    // AllOpp and AllAlly: main and end prefabs get ten times the frequency, and
                    // secondary prefabs get the frequency itself.
                    case ActionPos.AllOpp:
                    case ActionPos.AllAlly:
                        this.AddToPool(b.pName, b.frequency * 10);
                        this.AddToPool(b.eName, b.frequency * 10);
                        if (b.sName != null)
                        {
                            string[] sName = b.sName.ToArray();
                            for (int j = 0; j < sName.Length; j++)
                            {
                                string prefabName2 = sName[j];
                                this.AddToPool(prefabName2, b.frequency);
                            }
                        }
                        break;
                    default:
                        switch (position)
                        {
                            // Circle1 areas: every prefab gets five times the frequency.
                            case ActionPos.AllySameTypeCircle1:
                            case ActionPos.AllyAllCircle1:
                            case ActionPos.OppSameTypeCircle1:
                            case ActionPos.OppAllCircle1:
                                this.AddToPool(b.pName, b.frequency * 5);
                                this.AddToPool(b.eName, b.frequency * 5);
                                if (b.sName != null)
                                {
                                    string[] sName = b.sName.ToArray();
                                    for (int j = 0; j < sName.Length; j++)
                                    {
                                        string prefabName3 = sName[j];
                                        this.AddToPool(prefabName3, b.frequency * 5);
                                    }
                                }
                                break;
                            default:
                                switch (position)
                                {
                                    // Circle2, line and cross areas: main and end prefabs get five
                                    // times the frequency, and secondary prefabs get eight times.
                                    case ActionPos.AllySameTypeCircle2:
                                    case ActionPos.AllyAllCircle2:
                                    case ActionPos.AllySameTypeLine:
                                    case ActionPos.AllyAllLine:
                                    case ActionPos.AllyAllCross:
                                    case ActionPos.OppSameTypeCircle2:
                                    case ActionPos.OppAllCircle2:
                                    case ActionPos.OppSameTypeLine:
                                    case ActionPos.OppAllLine:
                                    case ActionPos.OppAllCross:
                                        this.AddToPool(b.pName, b.frequency * 5);
                                        this.AddToPool(b.eName, b.frequency * 5);
                                        if (b.sName != null)
                                        {
                                            string[] sName = b.sName.ToArray();
                                            for (int j = 0; j < sName.Length; j++)
                                            {
                                                string prefabName4 = sName[j];
                                                this.AddToPool(prefabName4, b.frequency * 8);
                                            }
                                        }
                                        break;
                                    // Any other position adds the frequency itself for every
                                    // prefab.
                                    default:
                                        this.AddToPool(b.pName, b.frequency);
                                        this.AddToPool(b.eName, b.frequency);
                                        if (b.sName != null)
                                        {
                                            string[] sName = b.sName.ToArray();
                                            for (int j = 0; j < sName.Length; j++)
                                            {
                                                string prefabName5 = sName[j];
                                                this.AddToPool(prefabName5, b.frequency);
                                            }
                                        }
                                        break;
                                }
                                break;
                        }
                        break;
                }
                if (b.nextAction != null)
                {
                    this.AddPrefabToPool(b.nextAction);
                }
                if (b.nextActionOnFail != null)
                {
                    this.AddPrefabToPool(b.nextActionOnFail);
                }
                if (b.actionType == GameActionType.AddBuff)
                {
                    // Builds a temporary GBuff from the buff's config so its trigger action can be
                    // preloaded too.
                    GAddBuffAction addBuffAction = (GAddBuffAction)b;
                    CfgBuff cfgBuff = Service.BattleService.GetBuffFromId(addBuffAction.buffId);
                    GBuff buff = new GBuff(cfgBuff, 1.0, 1, 1);
                    this.AddPrefabToPool(buff);
                    // Adds a status icon or effect for the listed statuses, with a count of 5.
                    // Statuses not listed here add nothing.
                    switch (cfgBuff.status)
                    {
                        case StatusEffect.Stunned:
                            this.AddToPool("fx fleet stun", 5);
                            break;
                        case StatusEffect.Poison:
                            this.AddToPool("Effect_status_poison", 5);
                            break;
                        case StatusEffect.Confuse:
                            this.AddToPool("Effect_status_confuse", 5);
                            break;
                        case StatusEffect.Slow:
                            this.AddToPool("fx fleet slow", 5);
                            break;
                        case StatusEffect.AtkBuff:
                            this.AddToPool("fx status buff attack icon", 5);
                            break;
                        case StatusEffect.DefBuff:
                            this.AddToPool("fx status buff defense icon", 5);
                            break;
                        case StatusEffect.AtkDebuff:
                            this.AddToPool("fx status debuff attack icon", 5);
                            break;
                        case StatusEffect.DefDebuff:
                            this.AddToPool("fx status debuff defense icon", 5);
                            break;
                    }
                }
                else
                {
                    if (b.actionType == GameActionType.Shield)
                    {
                        this.AddToPool("fx shield", 5);
                    }
                }
            }
        }

        /// <summary>
        /// Ignores null and empty names. Counts for the same name add up but stop at 20, so 8
        /// followed by 15 stores min(23, 20) = 20.
        /// </summary>
        private void AddToPool(string prefabName, int count)
        {
            if (prefabName != null && !(prefabName == string.Empty))
            {
                if (this.effectDict.ContainsKey(prefabName))
                {
                    this.effectDict[prefabName] = Mathf.Min(this.effectDict[prefabName] + count, 20);
                }
                else
                {
                    this.effectDict.Add(prefabName, Mathf.Min(count, 20));
                }
            }
        }

        /// <summary>
        /// Preloads a buff's trigger action. It does nothing when the buff or its trigger action is
        /// null.
        /// </summary>
        private void AddPrefabToPool(GBuff buff)
        {
            if (buff != null && buff.triggerAction != null)
            {
                this.AddPrefabToPool(buff.triggerAction);
            }
        }

        /// <summary>
        /// Closes every child character and UI view model, then removes this scene's effect pools.
        /// Calling Resources.UnloadUnusedAssets after the pools are gone lets their loaded prefabs
        /// be freed.
        /// </summary>
        public override void Dispose()
        {
            foreach (KeyValuePair<int, BattleCharVM> current in this.charDict)
            {
                current.Value.Close();
            }
            foreach (KeyValuePair<int, BattleCharUIVM> current2 in this.charUIDict)
            {
                current2.Value.Close();
            }
            this.ClearEffectPool();
            Resources.UnloadUnusedAssets();
            base.Dispose();
        }

        public void ToggleUI(bool _status)
        {
            this.battle.ToggleUI(_status);
        }

        public void Continue()
        {
        }

        /// <summary>
        /// Each frame, the battle is advanced first and then the audio flag is updated.
        /// </summary>
        public override void Update(float deltaTime)
        {
            base.Update(deltaTime);
            this.battle.Update(deltaTime);
            this.UpdateAudio();
        }

        private void UpdateAudio()
        {
            if (this.gameState == GameState.Active || this.gameState == GameState.Ultimate)
            {
                if (!this.playing)
                {
                    this.playing = true;
                }
            }
            else
            {
                if (this.playing)
                {
                    this.playing = false;
                }
            }
        }
    }
}
