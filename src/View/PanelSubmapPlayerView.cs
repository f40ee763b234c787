/*
 * Drives the submap player panel. Start binds its labels, icon and buttons to a
 * PanelSubmapPlayerVM, and Update asks that view model to refresh itself every updateInterval
 * seconds. Which buttons are shown depends on the view model's role. A role change re-runs
 * UpdateButtons, and Start also calls it once so the panel is right before any notification
 * arrives. The alliance, recall and speed-up buttons also have separate enable flags, so a button
 * can be visible but not clickable.
 */
using UnityEngine;
using ViewModel;

namespace View
{
    [View("05_Prefabs/UI/SubMap/panel submap player")]
    public class PanelSubmapPlayerView : UIView
    {
        #region Widget

        #region Properties

        /// <summary>
        /// Seconds between calls to viewModel.Update. With the default of 1 and 60 frames per
        /// second, about 60 frames pass between refreshes, whatever the frame rate.
        /// </summary>
        [SerializeField] private float updateInterval = 1f;

        [SerializeField] private UILabel lblName;
        [SerializeField] private UILabel lblDesc;
        [SerializeField] private UILabel lblSpeedUp;
        [SerializeField] private UILabel lblArriveTime;
        [SerializeField] private UILabel lblTimeLeftForShield;
        [SerializeField] private UILabel lblLevel;

        [SerializeField] private UIButton btnClose;
        [SerializeField] private UIButton btnSpeedUp;
        [SerializeField] private UIButton btnRecall;
        [SerializeField] private UIButton btnSpy;
        [SerializeField] private UIButton btnAttack;
        [SerializeField] private UIButton btnShield;
        [SerializeField] private UIButton btnPlayer;
        [SerializeField] private UIButton btnAlliance;
        #endregion

        #endregion

        #region View

        /// <summary>
        /// Hides the base property with a typed cast. If the base view model is of another type,
        /// the getter throws.
        /// </summary>
        public new PanelSubmapPlayerVM viewModel
        {
            get { return (PanelSubmapPlayerVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        protected override void Start()
        {
            base.Start();
            this.Bind(lblName, viewModel, vm => vm.name);
            this.Bind(lblDesc, viewModel, vm => vm.desc);
            this.Bind(lblSpeedUp, viewModel, vm => vm.speedup);
            this.Bind(lblArriveTime, viewModel, vm => vm.arriveTime);
            this.Bind(lblTimeLeftForShield, viewModel, vm => vm.timeLeftForShield);
            this.Bind(lblLevel, viewModel, vm => vm.level);

            this.Bind(sptIcon, viewModel, vm => vm.icon);

            Bind(btnClose, viewModel.Close);
            Bind(btnPlayer, viewModel.PlayerDetail);
            Bind(btnSpeedUp, viewModel.SpeedUp);
            Bind(btnRecall, viewModel.Recall);
            Bind(btnAttack, viewModel.Attack);
            Bind(btnShield, viewModel.Shield);
            Bind(btnAlliance, viewModel.Alliance);
            this.BindEnable(btnAlliance, viewModel, vm => vm.hasAlliance);
            this.BindEnable(btnRecall, viewModel, vm => vm.recallEnabled);
            Bind(btnSpy, viewModel.Spy);
            this.BindEnable(btnSpeedUp, viewModel, vm => vm.speedUpEnabled);
            // Only a change to role re-runs UpdateButtons. isMyMothership is read at that moment
            // and is not watched by itself.
            this.Bind(viewModel, vm => vm.role, UpdateButtons);

            UpdateButtons();
        }

        #endregion

        #region Method

        public void Update()
        {
            // The countdown starts at zero, so the first frame refreshes at once. Resetting to
            // updateInterval, instead of adding it, drops any overshoot; a 1.05 s gap still leads
            // to a fresh full 1 s wait.
            timeRemainToUpdate -= Time.deltaTime;
            if (timeRemainToUpdate <= 0)
            {
                timeRemainToUpdate = updateInterval;
                viewModel.Update();
            }
        }

        /// <summary>
        /// Sets which buttons are visible for each role. Self hides attack and spy, shows speed-up,
        /// and shows either shield (own mothership) or recall. AllianceMember hides all five
        /// role-controlled buttons, and Enemy shows only attack and spy. The close, player and
        /// alliance buttons are never changed here, and any other role leaves visibility as it was.
        /// </summary>
        private void UpdateButtons()
        {
            switch (viewModel.role)
            {
                case PanelSubmapPlayerVM.Role.Self:
                    btnAttack.gameObject.SetActive(false);
                    btnSpy.gameObject.SetActive(false);
                    btnSpeedUp.gameObject.SetActive(true);
                    if (viewModel.isMyMothership)
                    {
                        btnShield.gameObject.SetActive(true);
                        btnRecall.gameObject.SetActive(false);
                    }
                    else
                    {
                        btnShield.gameObject.SetActive(false);
                        btnRecall.gameObject.SetActive(true);
                    }
                    break;
                case PanelSubmapPlayerVM.Role.AllianceMember:
                    btnAttack.gameObject.SetActive(false);
                    btnSpy.gameObject.SetActive(false);
                    btnRecall.gameObject.SetActive(false);
                    btnSpeedUp.gameObject.SetActive(false);
                    btnShield.gameObject.SetActive(false);
                    break;
                case PanelSubmapPlayerVM.Role.Enemy:
                    btnAttack.gameObject.SetActive(true);
                    btnSpy.gameObject.SetActive(true);
                    btnRecall.gameObject.SetActive(false);
                    btnSpeedUp.gameObject.SetActive(false);
                    btnShield.gameObject.SetActive(false);
                    break;
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Starting at zero makes the first Update call viewModel.Update straight away.
        /// </summary>
        private float timeRemainToUpdate = 0f;
        [SerializeField] private UISprite sptIcon;
        #endregion
    }

}
