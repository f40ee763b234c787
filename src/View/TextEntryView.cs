/*
 * Displays a text entry made of a title label, a status name and status pair of labels, an icon
 * sprite and a background object. All of these are bound from the view model in Start. The view
 * has no buttons, so it takes no input back.
 */
using UnityEngine;

namespace View
{
    [View("05_Prefabs/UI/Global/text entry")]
    public class TextEntryView : UIView
    {
        public new ViewModel.TextEntryVM viewModel
        {
            get { return base.viewModel as ViewModel.TextEntryVM; }
            set { base.viewModel = value; }
        }

        #region UI
        [SerializeField]
        private UILabel lblStatusName;
        [SerializeField]
        private UILabel lblStatus;
        [SerializeField]
        private UILabel lblTitle;
        [SerializeField]
        private GameObject bg;
        [SerializeField]
        private UISprite sptIcon;
        #endregion

        protected override void Start()
        {
            base.Start();

            this.Bind(lblStatusName, viewModel, vm => vm.statusName, true);

            this.Bind(lblStatus, viewModel, vm => vm.status, true);

            this.Bind(lblTitle, viewModel, vm => vm.title, true);

            this.Bind(bg, viewModel, vm => vm.bg);

            this.Bind(sptIcon, viewModel, vm => vm.icon);


        }
    }
}
