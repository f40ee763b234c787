/*
 * Detail panel for a tech node, with labels, icon, highlight and three buttons bound to a
 * TechNodeDetailVM. The level progress bar and the research button are driven by handlers that
 * Start registers for levelProgress and levelMaxed. Start runs both handlers once so the panel
 * opens in the current state, then adds the fade-in as its last step.
 */
using System;
using System.Linq.Expressions;

using UnityEngine;

namespace View
{
    [View("05_Prefabs/UI/Farm/tech node detail")]
    public class TechNodeDetailView : UIView
    {
        [SerializeField] private UILabel lblName;
        [SerializeField] private UILabel lblLevel;
        [SerializeField] private UILabel lblCurrentBuff;
        [SerializeField] private UILabel lblNextBuff;
        [SerializeField] private UILabel lblDesc;
        [SerializeField] private UIButton btnClose;
        [SerializeField] private UIButton btnInfo;
        [SerializeField] private UIButton btnResearch;
        [SerializeField] private UISprite sptIcon;
        [SerializeField] private UISprite sptLevelProgress;
        [SerializeField] private GameObject highlight;

        public ViewModel.TechNodeDetailVM viewModel
        {
            get
            {
                return (ViewModel.TechNodeDetailVM)base.viewModel;
            }

            set
            {
                base.viewModel = value;
            }
        }

        protected override void Start()
        {
            base.Start();

            // Binding String to Text property of UILabel.
            Bind(this.lblName, this.viewModel, vm => vm.name, true);

            // Binding String to Text property of UILabel.
            Bind(this.lblLevel, this.viewModel, vm => vm.level, true);

            // Binding String to Text property of UILabel.
            Bind(this.lblCurrentBuff, this.viewModel, vm => vm.currentLevel, true);

            // Binding String to Text property of UILabel.
            Bind(this.lblNextBuff, this.viewModel, vm => vm.nextLevel, true);

            // Binding String to Text property of UILabel.
            Bind(this.lblDesc, this.viewModel, vm => vm.desc, true);

            // Binding String to SpriteName property of UISprite.
            Bind(this.sptIcon, this.viewModel, vm => vm.icon);

            // Bind method to the OnClick property of UIButton.
            Bind(this.btnClose, this.viewModel.FadeOutNClose, "07_sfx/sfx generic cancel");
            // Close goes through FadeOutNClose with the cancel sound, while Info and Research use
            // the plain click sound.
            Bind(this.btnInfo, this.viewModel.Info, "07_sfx/sfx generic click");
            Bind(this.btnResearch, this.viewModel.Research, "07_sfx/sfx generic click");
            Bind(this.highlight, this.viewModel, vm => vm.highlight);

            this.Bind(this.viewModel, vm => vm.levelProgress, this.UpdateLevelProgress);
            // Only levelMaxed controls the research button. Nothing here disables it for other
            // reasons such as a missing cost.
            this.Bind(this.viewModel, vm => vm.levelMaxed, this.UpdateResearchBtn);

            // Sets the initial button and bar state from the current view model after the handlers
            // are registered.
            this.UpdateResearchBtn();
            this.UpdateLevelProgress();

            this.AddFadeInToPanel(UIPanelFadeIn.Mode.FadeIn, 0.15f, 0.15f, null);
        }

        private void UpdateResearchBtn()
        {
            // Research stays clickable until the node reaches its maximum level, then it is
            // disabled.
            btnResearch.isEnabled = !viewModel.levelMaxed;
        }

        private void UpdateLevelProgress()
        {
            // levelProgress goes straight into the sprite's fill, so the view model must provide
            // the filled fraction itself (for example 0.5 for half).
            sptLevelProgress.fillAmount = viewModel.levelProgress;
        }
    }
}
