/*
 * Holds the battle top bar's texts and flags and forwards its two buttons to the battle.
 * UpdateContent takes a Parameters record, either from the bundle at construction or later. It
 * stores the GBattle, copies the three texts and ties showUI to the battle. TogglePause and Auto
 * act on the stored battle. Without a battle they change only the local flag or the saved setting.
 */
using Model.Battle;
using UnityEngine;
using View;

namespace ViewModel
{
    /// <summary>
    /// Top bar of a battle: wave, coin and reward texts, with pause and auto buttons that drive
    /// the running GBattle the same way PanelBattleControlVM does.
    /// </summary>
    [ViewModel(typeof(BattleTopView))]
    public class BattleTopVM : BaseVM
    {
        public class Parameters
        {
            public GBattle gBattle;
            public string txtWave;
            public string txtCoin;
            public string txtReward1;
        }

        private GBattle gBattle;
        private string _txtWave = string.Empty;
        private string _txtCoin = string.Empty;
        private string _txtReward1 = string.Empty;
        private bool _isPaused;
        private bool _showUI = true;

        public BattleTopVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
        }

        public string txtWave
        {
            get { return _txtWave; }
            set { SetProperty(ref _txtWave, value, () => txtWave); }
        }

        public string txtCoin
        {
            get { return _txtCoin; }
            set { SetProperty(ref _txtCoin, value, () => txtCoin); }
        }

        public string txtReward1
        {
            get { return _txtReward1; }
            set { SetProperty(ref _txtReward1, value, () => txtReward1); }
        }

        public bool isPaused
        {
            get { return _isPaused; }
            set { SetProperty(ref _isPaused, value, () => isPaused); }
        }

        public bool showUI
        {
            get { return _showUI; }
            set { SetProperty(ref _showUI, value, () => showUI); }
        }

        public void TogglePause()
        {
            // The flag flips before the call, so the battle receives the new state: a running
            // battle gets true and pauses.
            isPaused = !isPaused;
            if (gBattle != null)
            {
                gBattle.TogglePause(isPaused);
            }
        }

        /// <summary>
        /// Flips the saved "Auto Battle" choice (0 and 1) and lets the battle pick it up.
        /// </summary>
        public void Auto()
        {
            // Adding one and taking the remainder of 2 turns 0 into 1 and 1 into 0; any other
            // stored value, say 5, becomes 0.
            var auto = (PlayerPrefs.GetInt("Auto Battle", 0) + 1) % 2;
            PlayerPrefs.SetInt("Auto Battle", auto);
            if (gBattle != null)
            {
                gBattle.UpdateAuto();
            }
        }

        public void UpdateContent(Parameters parameters)
        {
            // Earlier bindings are dropped first, so a second call does not leave showUI tied to
            // an earlier battle.
            ClearBindings();
            gBattle = parameters.gBattle;
            // parameters itself must not be null; null texts become empty strings.
            txtWave = parameters.txtWave ?? string.Empty;
            txtCoin = parameters.txtCoin ?? string.Empty;
            txtReward1 = parameters.txtReward1 ?? string.Empty;
            if (gBattle != null)
            {
                BindValue(gBattle, g => g.showUI, () => showUI);
            }
        }
    }
}
