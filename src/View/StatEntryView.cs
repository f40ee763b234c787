/*
 * Shows one stat row whose label is bound to its view model's text in Start; the VIP panel's grid
 * refreshes that view model when it recycles rows.
 */
using UnityEngine;

namespace View
{
    using ViewModel;

    [View("05_Prefabs/UI/Player/stat entry")]
    public class StatEntryView : UIView
    {

        [SerializeField]
        UILabel lblText;

        public new StatEntryVM viewModel
        {
            get { return (StatEntryVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        protected override void Start()
        {
            base.Start();
            Bind(lblText, viewModel, vm => vm.text, true);
        }
    }
}
