/*
 * Shows one quest reward as a title label and an icon sprite. Both are bound to the view model in
 * Start, so they follow its title and icon values.
 */
using UnityEngine;
using ViewModel;

namespace View
{
    /// <summary>
    /// Quest reward entry view
    /// </summary>
    [ViewAttribute("05_Prefabs/UI/Farm/quest reward entry")]
    public class QuestRewardEntryView : UIView
    {
        [SerializeField]
        private UILabel lblTitle;
        [SerializeField]
        private UISprite sptIcon;

        public ViewModel.QuestRewardEntryVM viewModel
        {
            get
            {
                return base.viewModel as ViewModel.QuestRewardEntryVM;
            }
            set
            {
                base.viewModel = value;
            }
        }

        protected override void Start()
        {
            base.Start();

            //Bind binds text in the View to the model.
            Bind(lblTitle, viewModel, vm => vm.title, true);
            Bind(sptIcon, viewModel, vm => vm.icon);
        }
    }
}
