using System;
using System.Linq.Expressions;

using UnityEngine;

namespace View
{
    /// <summary>
    /// Entry listing one ship type with totals, level and an optional star badge.
    /// </summary>
    [View("05_Prefabs/UI/Farm/ship entry")]
    public class ShipEntryView : UIView
    {
        [SerializeField] private UILabel lblTitle;
        [SerializeField] private UILabel lblTotal;
        [SerializeField] private UILabel lblInOperation;
        [SerializeField] private UILabel lblLevel;
        [SerializeField] private UISprite sptIcon;
        [SerializeField] private UISprite sptStar;
        [SerializeField] private GameObject objStarBg;

        public ViewModel.ShipEntryVM viewModel
        {
            get
            {
                return (ViewModel.ShipEntryVM)base.viewModel;
            }

            set
            {
                base.viewModel = value;
            }
        }

        /// <summary>
        /// All bindings are set in Start, so viewModel must be assigned before the first frame of
        /// this view.
        /// </summary>
        protected override void Start()
        {
            base.Start();

            // Binding String to Text property of UILabel.
            Bind(this.lblTitle, this.viewModel, vm => vm.title, true);

            // Binding String to Text property of UILabel.
            Bind(this.lblTotal, this.viewModel, vm => vm.total, true);

            // Binding String to Text property of UILabel.
            Bind(this.lblLevel, this.viewModel, vm => vm.level, true);

            // Binding String to SpriteName property of UISprite.
            Bind(this.sptStar, this.viewModel, vm => vm.star);

            // The star background is shown or hidden by hasStar, so a ship without a star shows no
            // empty frame behind sptStar.
            Bind(this.objStarBg, this.viewModel, vm => vm.hasStar);

            // Binding String to Text property of UILabel.
            Bind(this.lblInOperation, this.viewModel, vm => vm.inOperation, true);

            // Binding String to SpriteName property of UISprite.
            Bind(this.sptIcon, this.viewModel, vm => vm.icon);
        }
    }
}
