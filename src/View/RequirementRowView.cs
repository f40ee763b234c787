/*
 * Shows one requirement line with title, content and icon bound to a RequirementRowVM. UpdateTick
 * swaps between a tick and a cross according to vm.tick. It shows the Go button only while the
 * requirement is unmet.
 */
using System;
using System.Linq.Expressions;

using UnityEngine;

namespace View
{
    [View("05_Prefabs/UI/Farm/requirement row")]
    public class RequirementRowView : UIView
    {
        [SerializeField] private UILabel lblTitle;
        [SerializeField] private UILabel lblContent;
        [SerializeField] private UIButton btnGo;
        [SerializeField] private UISprite sptIcon;
        [SerializeField] private UISprite sptTick;

        public ViewModel.RequirementRowVM viewModel
        {
            get
            {
                return (ViewModel.RequirementRowVM)base.viewModel;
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
            Bind(this.lblTitle, this.viewModel, vm => vm.title, true);

            // Binding String to Text property of UILabel.
            Bind(this.lblContent, this.viewModel, vm => vm.content, true);

            // Binding String to SpriteName property of UISprite.
            Bind(this.sptIcon, this.viewModel, vm => vm.icon);

            // Bind method to the OnClick property of UIButton.
            Bind(this.btnGo, this.viewModel.Go, "07_sfx/sfx generic click");
            // Start registers UpdateTick against tick and then calls it once directly, so the row
            // is correct before any change arrives.
            this.Bind(this.viewModel, vm => vm.tick, this.UpdateTick);

            this.UpdateTick();
        }

        private void UpdateTick()
        {
            sptTick.spriteName = viewModel.tick ? "v8_icon_tick1" : "v8_icon_cross1";
            // A met requirement hides Go, since there is nothing left to go to. An unmet one shows
            // the cross and the button together.
            btnGo.gameObject.SetActive(!viewModel.tick);
        }
    }
}
