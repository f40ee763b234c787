using UnityEngine;

namespace View
{
    [View("05_Prefabs/UI/Global/tip")]
    public class TipView : UIView
    {
        public new ViewModel.TipVM viewModel
        {
            get { return base.viewModel as ViewModel.TipVM; }
            set { base.viewModel = value; }
        }

        #region UI
        [SerializeField]
        private UILabel lblText;
        [SerializeField]
        private UIButton btnHide;
        #endregion

        protected override void Start()
        {
            base.Start();

            // Hide is bound to the button only; this view has no timer and stays until clicked.
            this.Bind(lblText, viewModel, vm => vm.tip, true);

            Bind(btnHide, viewModel.Hide, "07_sfx/sfx generic click");
        }
    }
}
