/*
 * Builds the pre-battle comparison panel by binding its labels to the player and enemy values on
 * PanelFleetVsVM and wiring each button to a view-model method with the shared click sound. Start
 * sets up every binding once. It then registers UpdateUI against the mode value and calls it
 * directly. Mode is the only input that decides whether the details block, back button and battle
 * button are shown.
 */
using System.Linq.Expressions;
using Model;
using UnityEngine;
using ViewModel;

namespace View
{
    [View("05_Prefabs/UI/Battle/panel fleet vs")]
    public class PanelFleetVsView : UIView
    {
        [SerializeField] private UILabel lblBcCount;
        [SerializeField] private UILabel lblTroopCount;
        [SerializeField] private UILabel lblPlayerName;
        [SerializeField] private UILabel lblPlayerPower;
        [SerializeField] private UILabel lblEnemyName;
        [SerializeField] private UILabel lblEnemyPower;
        [SerializeField] private UILabel lblEnergyCurrent;
        [SerializeField] private UILabel lblEnergyNeeded;
        [SerializeField] private UIButton btnBack;
        [SerializeField] private UIButton btnBattle;
        [SerializeField] private UIButton btnInfo;
        [SerializeField] private UIButton btnPrev;
        [SerializeField] private UIButton btnNext;
        [SerializeField] private UIButton btnLogin;
        [SerializeField] private UIButton btnClear;
        [SerializeField] private UIButton btnEnemyDetail;
        [SerializeField] private UIButton btnLastForm;
        [SerializeField] private UIButton btnTestScroll;

        [SerializeField] private GameObject objDetails;

        private UICamera uiCamera;

        /// <summary>
        /// Hides the base viewModel with a typed version. The cast is a direct cast, so a view
        /// model of any other type throws InvalidCastException on first access, which happens in
        /// Start.
        /// </summary>
        public new PanelFleetVsVM viewModel
        {
            get { return (PanelFleetVsVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        protected override void Start()
        {
            base.Start();
            // bindings
            Bind(lblBcCount, viewModel, vm => vm.bcCount);
            Bind(lblTroopCount, viewModel, vm => vm.troopCount);
            Bind(lblPlayerName, viewModel, vm => vm.playerName);
            Bind(lblPlayerPower, viewModel, vm => vm.playerPower);
            Bind(lblEnemyName, viewModel, vm => vm.enemyName);
            Bind(lblEnemyPower, viewModel, vm => vm.enemyPower);
            Bind(lblEnergyNeeded, viewModel, vm => vm.energyNeeded);
            Bind(lblEnergyCurrent, viewModel, vm => vm.energyCurrent);
            // bind button
            Bind(btnBack, viewModel.Back, "07_sfx/sfx generic click");
            Bind(btnBattle, viewModel.Battle, "07_sfx/sfx generic click");
            Bind(btnInfo, viewModel.Info, "07_sfx/sfx generic click");
            Bind(btnNext, viewModel.NextStage, "07_sfx/sfx generic click");
            Bind(btnPrev, viewModel.PrevStage, "07_sfx/sfx generic click");
            Bind(btnLogin, viewModel.Login, "07_sfx/sfx generic click");
            Bind(btnClear, viewModel.Clear, "07_sfx/sfx generic click");
            Bind(btnLastForm, viewModel.LastForm, "07_sfx/sfx generic click");
            Bind(btnEnemyDetail, viewModel.EnemyDetail, "07_sfx/sfx generic click");
            Bind(btnTestScroll, viewModel.ScrollFleetMap, "07_sfx/sfx generic click");

            // This sets whether back can be pressed, while UpdateUI sets whether it is visible.
            // Outside Normal and Testing the button is hidden whatever backEnabled holds.
            BindEnable(btnBack, viewModel, vm => vm.backEnabled);

            Bind(viewModel, vm => vm.mode, UpdateUI);
            // Applies the current mode right away, so the panel starts out correct without relying
            // on a later change to mode.
            UpdateUI();
        }

        private void UpdateUI()
        {
            // Details, back and battle are shown only in Normal and Testing modes and hidden in
            // every other mode.
            objDetails.SetActive(viewModel.mode == PanelFleetVsVM.Mode.Normal ||
                                 viewModel.mode == PanelFleetVsVM.Mode.Testing);

            btnBack.gameObject.SetActive(viewModel.mode == PanelFleetVsVM.Mode.Normal ||
                                         viewModel.mode == PanelFleetVsVM.Mode.Testing);

            btnBattle.gameObject.SetActive(viewModel.mode == PanelFleetVsVM.Mode.Normal ||
                                           viewModel.mode == PanelFleetVsVM.Mode.Testing);
        }

    }
}
