/*
 * Shows a building demolition panel with the remaining time, a gem count and ways to finish early,
 * each button calling the matching PanelDemolishBldgVM action. Only one of the gem and consumable
 * finish buttons is visible at a time, chosen by usrConsumableNotZero at Start and again whenever
 * that value changes.
 */
using UnityEngine;

namespace View
{
    [View("05_Prefabs/UI/Farm/panel demolish bldg")]
    public class PanelDemolishBldgView : UIView
    {
        [SerializeField]
        private UILabel lblTitle;
        
        [SerializeField]
        private UILabel lblFinishNow;

        [SerializeField]
        private UILabel lblGemCount;

        [SerializeField]
        private UILabel lblFinishDemolitionCount;

        [SerializeField]
        private UILabel lblTime;

        [SerializeField]
        private UIButton btnClose;

        [SerializeField]
        private UIButton btnFinishDemolitionByConsumable;

        [SerializeField]
        private UIButton btnFinishDemolitionByGem;

        [SerializeField]
        private UIButton btnFree;

        public ViewModel.PanelDemolishBldgVM viewModel
        {
            get { return (ViewModel.PanelDemolishBldgVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        protected override void Start()
        {
            base.Start();

            Bind(lblFinishNow, viewModel, vm => vm.finishNow, true);
            
            Bind(lblGemCount, viewModel, vm => vm.gemCount, true);
            
            Bind(lblFinishDemolitionCount, viewModel, vm => vm.finishDemolitionCount, true);
            
            Bind(lblTime, viewModel, vm => vm.time, true);

            Bind(btnClose, viewModel.FadeOutNClose, "07_sfx/sfx generic cancel");
            Bind(btnFinishDemolitionByConsumable, viewModel.FinishDemolitionByConsumable, "07_sfx/sfx generic click");
            Bind(btnFinishDemolitionByGem, viewModel.FinishDemolitionByGem, "07_sfx/sfx generic click");
            Bind(btnFree, viewModel.Free, "07_sfx/sfx generic click");

            // Ties UpdateButton to usrConsumableNotZero, and the direct call below applies the
            // initial state at Start regardless of when the bound handler first runs.
            Bind(viewModel, vm => vm.usrConsumableNotZero, UpdateButton);

            UpdateButton();
            
            AddFadeInToPanel();
        }

        void UpdateButton()
        {
            // The two buttons are always opposite: true shows only the consumable button, and
            // false shows only the gem button.
            btnFinishDemolitionByGem.gameObject.SetActive(
                !viewModel.usrConsumableNotZero);
            btnFinishDemolitionByConsumable.gameObject.SetActive(
                viewModel.usrConsumableNotZero);
        }
        
    }
}
