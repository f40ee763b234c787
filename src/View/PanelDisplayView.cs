/*
 * Holds the display setting panel: the close and display buttons call the view model, and the
 * toggle starts at highQualityEnabled.
 */
using UnityEngine;

namespace View
{
    [View("05_Prefabs/UI/Farm/panel display")]
    public class PanelDisplayView : UIView
    {
        [SerializeField]
        private UIButton btnClose;

        [SerializeField]
        private UIToggle utDisplay;

        [SerializeField]
        private UIButton btnDisplay;

        public ViewModel.PanelDisplayVM viewModel
        {
            get { return (ViewModel.PanelDisplayVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        protected override void Start()
        {
            base.Start();
            Bind(btnClose, viewModel.FadeOutNClose, "07_sfx/sfx generic cancel");
            Bind(btnDisplay, viewModel.Display, "07_sfx/sfx generic click");

            // Passing false as the second argument sets the toggle without notifying its
            // listeners, so opening the panel does not by itself fire a change.
            utDisplay.Set(viewModel.highQualityEnabled, false);
            AddFadeInToPanel();
        }
    }
}
