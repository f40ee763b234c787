/*
 * Shows a named entry whose label is bound to SystemEntryVM.name. Clicking the entry button runs
 * the view model's SystemEntry action with the click sound.
 */
using System;
using System.Linq.Expressions;

using UnityEngine;

namespace View
{
    [View("Assets/Source/View/UI/Farm/system entry")]
    public class SystemEntryView : UIView
    {
        [SerializeField] private UILabel lblName;
        [SerializeField] private UIButton systemEntry;

        public ViewModel.SystemEntryVM viewModel
        {
            get
            {
                return (ViewModel.SystemEntryVM)base.viewModel;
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

            Bind(this.systemEntry, this.viewModel.SystemEntry, "07_sfx/sfx generic click");
        }
    }
}
