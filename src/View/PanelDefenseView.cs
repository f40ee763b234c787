/*
 * Opens the defense panel, binds its close button and hands the embedded fleet button its view
 * model from the panel's btnFleetVm.
 */
using UnityEngine;

namespace View
{
    [View("05_Prefabs/UI/Farm/panel defense")]
    public class PanelDefenseView : UIView
    {
        [SerializeField]
        private UIButton btnClose;

        [SerializeField]
        private BtnFleetView btnFleetView;

        public ViewModel.PanelDefenseVM viewModel
        {
            get { return (ViewModel.PanelDefenseVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        protected override void Start()
        {
            base.Start();
            Bind(btnClose, viewModel.FadeOutNClose, "07_sfx/sfx generic cancel");
            // The fleet button gets its view model once here, and nothing in this view reapplies
            // it if btnFleetVm changes later.
            btnFleetView.ChangeVM(viewModel.btnFleetVm);
            AddFadeInToPanel();
        }
    }
}
