/*
 * Shows one attribute row by binding a title label, a value label and an icon sprite to the
 * matching properties of its AttrEntryVM in Start.
 */
using UnityEngine;

namespace View
{
    [View("05_Prefabs/UI/SubMap/attr entry")]
    public class AttrEntryView : UIView
    {
        /// <summary>
        /// Typed wrapper over the base view model; the getter casts, so reading it throws if the
        /// base holds a VM of another type.
        /// </summary>
        public ViewModel.AttrEntryVM viewModel
        {
            get { return (ViewModel.AttrEntryVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        [SerializeField] UILabel lblTitle;
        [SerializeField] UILabel lblValue;
        [SerializeField] UISprite sptIcon;

        protected override void Start()
        {
            base.Start();

            Bind(lblTitle, viewModel, vm => vm.title, true);
            Bind(lblValue, viewModel, vm => vm.value, true);
            Bind(sptIcon, viewModel, vm => vm.icon);
        }
    }
}
