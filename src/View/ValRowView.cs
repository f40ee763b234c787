using System;
using System.Linq.Expressions;

using UnityEngine;

namespace View
{
    /// <summary>
    /// Plain row pairing a title and value with an icon; it has no buttons or callbacks.
    /// </summary>
    [View("05_Prefabs/UI/Farm/val row")]
    public class ValRowView : UIView
    {
        [SerializeField] private UILabel lblTitle;
        [SerializeField] private UILabel lblVal;
        [SerializeField] private UISprite sptIcon;

        public ViewModel.ValRowVM viewModel
        {
            get
            {
                return (ViewModel.ValRowVM)base.viewModel;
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
            Bind(this.lblVal, this.viewModel, vm => vm.val, true);

            // Binding String to SpriteName property of UISprite.
            Bind(this.sptIcon, this.viewModel, vm => vm.icon);
        }

        /// <summary>
        /// Empty per-frame callback; it holds no logic.
        /// </summary>
        private void Update()
        {
        }
    }
}
