namespace View {
    using UnityEngine;
    using ViewModel;

    /// <summary>
    /// Loaded by this prefab path. The prefab must hold the serialized fields below.
    /// </summary>
    [ViewAttribute("05_Prefabs/UI/Farm/panel select stack")]
    public class PanelSelectStackView : UIView {
        [SerializeField] private UILabel lblMessage;
        [SerializeField] private UILabel lblItemName;
        [SerializeField] private UIButton btnChoose;
        [SerializeField] private UIButton btnCancel;
        [SerializeField] private UISliderCombo slider;
        [SerializeField] private UIButton btnClose;
        [SerializeField] private UISprite sptIcon;

        // ================================================================================
        public new PanelSelectStackVM viewModel {
            get { return (PanelSelectStackVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        // ================================================================================
        protected override void Start(){
		    base.Start();

            // [Binding]
            Bind(lblMessage, viewModel, vm => vm.message);
            Bind(lblItemName, viewModel, vm => vm.itemName);
            Bind(sptIcon, viewModel, vm => vm.icon);
            
            Bind(btnChoose, viewModel.Choose, "07_sfx/sfx generic click");
            Bind(btnCancel, viewModel.Close, "07_sfx/sfx generic click");
            Bind(btnClose, viewModel.Close, "07_sfx/sfx generic click");

            // Two-way link between the slider and the chosen amount.
            Bind(slider, viewModel, vm => vm.val);
            // The slider range is rebuilt only when max changes. A change to step alone does not
            // trigger it.
            Bind(viewModel, vm => vm.max, UpdateSlider);

            UpdateSlider();
		}

        // ================================================================================
        void UpdateSlider() {
            // The minimum is step, so the player can never pick zero. For example, step 5 and max
            // 20 allows 5 up to 20.
            slider.Setup(viewModel.step, viewModel.max, viewModel.val, viewModel.step);
        }
    }
}
