using System;
using System.Linq.Expressions;

using UnityEngine;

namespace View
{
    /// <summary>
    /// Entry for one event, with title, timing text, background texture and a detail button.
    /// </summary>
    [View("05_Prefabs/UI/Global/event entry")]
    public class EventEntryView : UIView
    {
        [SerializeField] private UILabel lblTitle;
        [SerializeField] private UILabel lblSubTitle;
        [SerializeField] private UILabel lblTimeDesc;
        [SerializeField] private UILabel lblTimeLeft;
        [SerializeField] private UIButton btnDetail;
        [SerializeField] private UITexture txBg;
        [SerializeField] private GameObject objEventActive;

        public ViewModel.EventEntryVM viewModel
        {
            get
            {
                return (ViewModel.EventEntryVM)base.viewModel;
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
            Bind(this.lblSubTitle, this.viewModel, vm => vm.subStitle, true);

            // Binding String to Text property of UILabel.
            Bind(this.lblTimeDesc, this.viewModel, vm => vm.timeDesc, true);

            // Binding String to Text property of UILabel.
            Bind(this.lblTimeLeft, this.viewModel, vm => vm.timeLeft, true);

            // Bind method to the OnClick property of UIButton.
            Bind(this.btnDetail, this.viewModel.Detail, "07_sfx/sfx generic click");

            // Binding String to MainTexture property of UITexture.
            Bind(this.txBg, this.viewModel, vm => vm.bg);
            // The detail button's enabled state follows detailEnabled, so an entry can show the
            // button while refusing clicks.
            BindEnable(this.btnDetail, this.viewModel, vm => vm.detailEnabled);
            // The active marker is shown only while eventActive is true.
            Bind(this.objEventActive, this.viewModel, vm => vm.eventActive);
        }
    }
}
