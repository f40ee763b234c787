/*
 * Lets the player pick a quantity of an item with a slider combo. The message, item name and icon
 * are bound to the view model, and the slider value is bound to val. Choose confirms, while cancel
 * and close both call Close. Setup and OnSliderChange drive a separate set of public widgets
 * around a plain UISlider.
 */
namespace View {
    using UnityEngine;
    using ViewModel;

    [ViewAttribute("05_Prefabs/UI/Farm/panel select stack")]
    public class PanelSelectStackView : UIView {
        [SerializeField] private UILabel lblMessage;
        [SerializeField] private UILabel lblItemName;
        [SerializeField] private UIButton btnChoose;
        [SerializeField] private UIButton btnCancel;
        [SerializeField] private UISliderCombo slider;
        [SerializeField] private UIButton btnClose;
        [SerializeField] private UISprite sptIcon;

        public UILabel itemName;
        public UILabel message;
        public UITextureExt icon;
        public UILabel val;
        public UISlider sliderControl;
        public UITweener tweenerVal;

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

            Bind(slider, viewModel, vm => vm.val);
            Bind(viewModel, vm => vm.max, UpdateSlider);

            UpdateSlider();
		}

        // ================================================================================
        void UpdateSlider() {
            // Reruns on each change to max, so the slider's range follows the view model.
            slider.Setup(viewModel.step, viewModel.max, viewModel.val, viewModel.step);
        }

        // ================================================================================
        protected void Setup()
        {
            message.text = Language.Get(viewModel.message);
            itemName.text = Language.Get(viewModel.itemName);
            icon.url = viewModel.icon;
            // The step count covers 1..max in increments of step: max 10 and step 3 give 9/3+1 = 4
            // steps.
            sliderControl.numberOfSteps = (viewModel.max - 1) / viewModel.step+1;
            sliderControl.value = 0;
            val.text = "X" + 1;
        }
        public void OnSliderChange(float e)
        {
            // Maps the slider's 0..1 value onto 1..max: with max 11, e = 0.5 gives 0.5*10 = 5,
            // plus 1, so val is 6.
            viewModel.val = Mathf.RoundToInt(e * (viewModel.max - 1)) + 1;
            val.text = $"X {viewModel.val}";
        }
    }
}
