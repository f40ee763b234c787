/*
 * Shows one node of a tech tree with name, level, icon and highlight bound to a TechNodeVM, plus
 * an upgrade button. UpdateProgress sets the progress fill and picks the background sprite from
 * vm.progress. UpdateResearching toggles the "researching" marker. Start registers both handlers
 * and calls each once.
 */
using System;
using System.Linq.Expressions;

using UnityEngine;

namespace View
{
    [View("05_Prefabs/UI/Farm/tech node")]
    public class TechNodeView : UIView
    {
        [SerializeField] private UILabel lblName;
        [SerializeField] private UILabel lblLevel;
        [SerializeField] private UISprite sptBg;
        [SerializeField] private UISprite sptIcon;
        [SerializeField] private UISprite sptProgress;
        [SerializeField] private UIButton btnUpgrade;
        [SerializeField] private GameObject researching;
        [SerializeField] private GameObject highlight;

        public ViewModel.TechNodeVM viewModel
        {
            get
            {
                return (ViewModel.TechNodeVM)base.viewModel;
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

            // Binding String to SpriteName property of UISprite.
            Bind(this.sptBg, this.viewModel, vm => vm.bg);

            // Binding String to SpriteName property of UISprite.
            Bind(this.sptIcon, this.viewModel, vm => vm.icon);
            Bind(this.btnUpgrade, this.viewModel.Upgrade, "07_sfx/sfx generic click");
            Bind(this.highlight, this.viewModel, vm => vm.highlight);

            // sptBg is also bound to vm.bg above, and UpdateProgress writes sptBg.spriteName too.
            // Whichever runs last decides the background shown.
            this.Bind(this.viewModel, vm => vm.progress, this.UpdateProgress);
            this.Bind(this.viewModel, vm => vm.researching, this.UpdateResearching);

            this.UpdateProgress();
            this.UpdateResearching();
        }

        private void UpdateResearching()
        {
            this.researching.SetActive(this.viewModel.researching);
        }

        private void UpdateProgress()
        {
            this.sptProgress.fillAmount = this.viewModel.progress;
            // A negative progress selects the first background and anything from 0 upward selects
            // the second. For example, -1 gives v8_bg_research1, and 0.4 gives v8_bg_research2
            // with the bar 0.4 filled.
            this.sptBg.spriteName = this.viewModel.progress < 0f ? "v8_bg_research1" : "v8_bg_research2";
        }
    }
}
