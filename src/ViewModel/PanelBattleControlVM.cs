/*
 * Drives the in-battle control panel: it gets the battle and its characters from a Parameters
 * bundle, ties panel properties to battle state, and forwards pause, speed, auto, option and help
 * actions to GBattle. The constructor first restores the speed and auto choices saved in
 * PlayerPrefs. It then builds one skill button per ship character, registers Option as this
 * panel's popup handler, collects the team A character view models, and subscribes to the
 * hint-ended event. Close undoes the subscription and the popup registration, and Dispose resets
 * Unity's global time scale.
 */
using System;
using System.Collections.Generic;
using Model.Battle;
using System.Linq;
using Model;
using Model.Character;
using Model.Game;
using UnityEngine;

namespace ViewModel
{
    [ViewModel(typeof(View.PanelBattleControlView))]
    public class PanelBattleControlVM : BaseVM
    {
        private Model.Character.GCharacter[] gCharacters;
        private Model.Battle.GBattle _gBattle;
        private BtnSkillVM[] _btnSkillVmList;

        private bool _showUI;
        private bool _showButtonsActive;
        private string _autoIcon = "v8_battle_btn_auto1_disable";
        private string _speedIcon = "v8_battle_btn_speedup1_disable";
        private bool _isPaused;

        private BattleCharVM[] _allyVms;
        private float _apPercent;
        private string _ap = string.Empty;
        private string _timeLeft;
        private bool _timeIsUpSoon;

        private bool _help;
        
        bool _autoEnabled;
        bool _isDemoBattle;

        private UsrGameAccount acc;
        
        public PanelBattleControlVM(VMBundle parameterBundle = null) : base(null)
        {
            // The bindings and the skill-button loop below read gBattle and gCharacters, which
            // only get set here, so the bundle must carry Parameters.
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }

            // ui
            BindValue(gBattle, _gb => _gb.showUI, () => showUI);
            // These bindings tie the panel's display properties to the matching GBattle members.
            BindValue(gBattle, _gb => _gb.skillButtonsActive, () => showButtonsActive);
            BindValue(gBattle, _gb => _gb.timeLeft, () => timeLeft);
            BindValue(gBattle, _gb => _gb.timeIsUpSoon, () => timeIsUpSoon);

            // ChangeSpeed only ever saves 0 or 1, and the engine scale is that value plus one:
            // saved 0 runs at 1x and saved 1 at 2x.
            var timeScale = PlayerPrefs.GetInt("Time Scale", 0);
            
            // Force set time scale as default behavior
            Time.timeScale = timeScale + 1;
            UpdateSpeedIcon(timeScale);

            // ToggleAuto saves 0 or 1 under this key; here only the icon is refreshed from it.
            var auto = PlayerPrefs.GetInt("Auto Battle", 0);
            UpdateAutoIcon(auto);

            // skill buttons
            var allyChars = gCharacters.Where(e => (e.classType & CharacterClass.Ship) != 0);
            // The filter keeps characters whose classType has the Ship flag bit set, and each one
            // is cast to GShip. fleetNo is 1-based, so the first ship found gets fleetNo 1.
            btnSkillVmList = new BtnSkillVM[allyChars.Count()];
            var i = 0;
            foreach (var ally in allyChars)
            {
                VMBundle bundle = new VMBundle();
                var p2 = new BtnSkillVM.Parameters() {gShip = (GShip)ally, gBattle = gBattle, fleetNo = i+1};
                bundle.Write(p2);
                btnSkillVmList[i] = BaseVM.CreateViewModel<BtnSkillVM>(bundle);
                i++;
            }

            // option
            PopupVM.Add(this, Option);

            // ally chars
            allyVms = VMManager.ResolveMult<BattleCharVM>(e => e.team == Team.TeamA).ToArray();
            
            // Close removes this handler, so Close must run before the panel goes away or the
            // event keeps a reference to it.
            Service.GameAccountService.onHintEnded += OnHintSet;
            var acc = Service.GameAccountService.GetUsrGameAccount();
            // In a demo battle autoEnabled stays false; otherwise auto becomes available only once
            // the UltimateHelp2 hint has ended.
            if (!acc.DemoBattleFinished())
            {
                isDemoBattle = true;
            }
            else
            {
                autoEnabled = UITutorialHint.IsHintEnded(UITutorialHint.Hint.UltimateHelp2);
            }
        }

        /// <summary>
        /// Reacts only to the UltimateHelp2 hint, matched by its enum name. It then resumes the
        /// battle unless the account's tutorialSkipped is 1. The account is fetched on the first
        /// matching call and cached in acc.
        /// </summary>
        void OnHintSet(string hintTag)
        {
            if (hintTag == UITutorialHint.Hint.UltimateHelp2.ToString())
            {
                if (acc == null)
                {
                    acc = Service.GameAccountService.GetUsrGameAccount();
                }
                if (acc.tutorialSkipped != 1)
                    gBattle.TogglePause(false);
            }
        }

        #region Component
        public GBattle gBattle
        {
            get { return _gBattle; }
            set { SetProperty(ref _gBattle, value, () => gBattle); }
        }

        public BtnSkillVM[] btnSkillVmList
        {
            get { return _btnSkillVmList; }
            private set { SetProperty(ref _btnSkillVmList, value, () => btnSkillVmList); }
        }

        public bool showUI
        {
            get { return _showUI; }
            set { SetProperty(ref _showUI, value, () => showUI); }
        }

        public bool showButtonsActive
        {
            get { return _showButtonsActive; }
            set { SetProperty(ref _showButtonsActive, value, () => showButtonsActive); }
        }

        public string autoIcon
        {
            get { return _autoIcon; }
            set { SetProperty(ref _autoIcon, value, () => autoIcon); }
        }
        
        public string speedIcon
        {
            get { return _speedIcon; }
            set { SetProperty(ref _speedIcon, value, () => speedIcon); }
        }

        public bool isPaused
        {
            get { return _isPaused; }
            set { SetProperty(ref _isPaused, value, () => isPaused); }
        }

        public BattleCharVM[] allyVms
        {
            get { return _allyVms; }
            private set { SetProperty(ref _allyVms, value, () => allyVms); }
        }

        /// <summary>
        /// Unlike the other properties, apPercent and ap are assigned without SetProperty; Update
        /// rewrites both on each call.
        /// </summary>
        public float apPercent
        {
            get { return _apPercent; }
            private set { _apPercent = value; }
        }

        public string ap
        {
            get { return _ap; }
            private set { _ap = value; }
        }

        public string timeLeft
        {
            get { return _timeLeft; }
            set { SetProperty(ref _timeLeft, value, () => timeLeft); }
        }

        public bool timeIsUpSoon
        {
            get { return _timeIsUpSoon; }
            set { SetProperty(ref _timeIsUpSoon, value, () => timeIsUpSoon); }
        }

        public bool help
        {
            get { return _help; }
            set { SetProperty(ref _help, value, () => help); }
        }

        public bool autoEnabled
        {
            get { return _autoEnabled; }
            set { SetProperty(ref _autoEnabled, value, () => autoEnabled); }
        }

        public bool isDemoBattle
        {
            get { return _isDemoBattle; }
            set { SetProperty(ref _isDemoBattle, value, () => isDemoBattle); }
        }
        #endregion
        
        #region Operation

        /// <summary>
        /// Detaches the hint handler and the popup registration before the base close.
        /// </summary>
        public override void Close()
        {
            Service.GameAccountService.onHintEnded -= OnHintSet;
            PopupVM.Remove(this);
            base.Close();
        }

        /// <summary>
        /// Only swaps the stored references; the bindings and skill buttons made in the constructor
        /// are not rebuilt.
        /// </summary>
        public void UpdateContent(Parameters parameters)
        {
            gCharacters = parameters.gCharacters;
            gBattle = parameters.gBattle;
        }

        public void ChangeSpeed()
        {
            var timeScale = PlayerPrefs.GetInt("Time Scale", 0);
            // Cycles the saved value 0 → 1 → 0. For example, saved 0 becomes 1, Time.timeScale
            // becomes 2, 1 is saved and the icon switches to enabled.
            timeScale = (timeScale + 1) % 2;
            Time.timeScale = timeScale + 1;
            PlayerPrefs.SetInt("Time Scale", timeScale);
            UpdateSpeedIcon(timeScale);
        }

        private void UpdateSpeedIcon(int choice)
        {
            // Any positive choice shows the enabled icon; 0 shows the disabled one.
            if (choice > 0)
            {
                speedIcon = "v8_battle_btn_speedup1";
            }
            else
            {
                speedIcon = "v8_battle_btn_speedup1_disable";
            }
        }

        public void Option()
        {
            // The panel pauses first. In both test modes Cancel calls TogglePause again, which
            // resumes, and OK loads that test scene. In any other mode the settings panel opens
            // and nothing in this method resumes.
            TogglePause();
            var bs = VMManager.ResolveSingle<BattleSceneVM>(e => !e.closed);
            if (bs != null && bs.mode == BattleSceneVM.Mode.ManualTest)
            {
                MessageVM.CreateMessage("Info", "Quit?", "OK",
                    () =>
                    {
                        AppVM.LoadLevel("BattleBalance", true, true);
                    }, true, "Cancel", TogglePause, false, true);
            }
            else if (bs != null && bs.mode == BattleSceneVM.Mode.StageTest)
            {
                MessageVM.CreateMessage("Info", "Quit?", "OK",
                    () =>
                    {
                        AppVM.LoadLevel("StageTest", true, true);
                    }, true, "Cancel", TogglePause, false, true);
            }
            else
            {
                PanelBattleSettingVM.Create();
            }
        }

        public void TogglePause()
        {
            // Flips the pause state, hides the panel while paused, shows it again on resume, and
            // passes the new state to the battle; two calls restore the starting state.
            isPaused = !isPaused;
            if (isPaused)
            {
                Hide();
            }
            else
            {
                Show();
            }
            gBattle.TogglePause(isPaused);
        }

        public void ToggleAuto()
        {
            // The new value is saved before gBattle.UpdateAuto runs, and then the icon is
            // refreshed.
            var saveName = "Auto Battle";
            var auto = PlayerPrefs.GetInt(saveName, 0);
            // 0 > 1 > 0
            auto = (auto + 1) % (1 + 1);
            PlayerPrefs.SetInt(saveName, auto);
            gBattle.UpdateAuto();
            UpdateAutoIcon(auto);
        }

        private void UpdateAutoIcon(int choice)
        {
            if (choice > 0)
            {
                autoIcon = "v8_battle_btn_auto1";
            }
            else
            {
                autoIcon = "v8_battle_btn_auto1_disable";
            }
        }

        public void Update()
        {
            // ap is team A's AP floored to an integer and formatted with group separators, so
            // 1234.7 shows as 1,234 under a culture that uses commas.
            apPercent = gBattle.CurrentAPPercent(Team.TeamA);
            ap = string.Format("{0:N0}", Mathf.FloorToInt(gBattle.teamAAp));
        }

        public override void Dispose()
        {
            // Time.timeScale is global in Unity, so it is reset to 1 here so a 2x speed does not
            // carry over after the panel is gone.
            Time.timeScale = 1.0f;
            base.Dispose();
        }

        public void Help()
        {
            help = true;
            // The pause state is flipped rather than set, so Help and HelpClose are expected to be
            // called as a pair.
            isPaused = !isPaused;
            gBattle.TogglePause(isPaused);
        }

        public void HelpClose()
        {
            help = false;
            isPaused = !isPaused;
            gBattle.TogglePause(isPaused);
        }
        #endregion
        
        #region Heap
        /// <summary>
        /// Read from the constructor's VMBundle and applied through UpdateContent.
        /// </summary>
        public class Parameters
        {
            public Model.Character.GCharacter[] gCharacters;
            public Model.Battle.GBattle gBattle;
        }
        #endregion
    }
}
