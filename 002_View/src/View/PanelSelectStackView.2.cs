using UnityEngine;
using Model;
using ViewModel;
namespace View
{
    public class PanelSelectStackView : PopupView
    {
        public UILabel itemName;
        public UILabel message;
        public UITextureExt icon;
        public UILabel val;
        public UISlider sliderControl;
        public UITweener tweenerVal;

        protected override void Setup()
        {
            base.Setup();
            message.text = Language.Get(vm.message);
            itemName.text = Language.Get(vm.itemName);
            icon.url = vm.icon;
            sliderControl.numberOfSteps = (vm.max - 1) / vm.step+1;
            sliderControl.value = 0;
            val.text = "X" + 1;
        }
        public void OnSliderChange(float e)
        {
            // Maps slider position 0..1 onto 1..max, so the left end gives 1 and the right end
            // gives max; with max 10, position 1 gives 10.
            vm.val = Mathf.RoundToInt(e * (vm.max - 1)) + 1;
            val.text = $"X {vm.val}";
        }
    }
}
