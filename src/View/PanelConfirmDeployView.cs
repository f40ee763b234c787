/*
 * Confirmation panel for a deploy action: its labels and buttons are bound to
 * PanelConfirmDeployVM, and the slider edits vm.val within the view model's min and max.
 */
using UnityEngine;
using ViewModel;

namespace View {
  [View("05_Prefabs/UI/Farm/panel confirm deploy")]
  public class PanelConfirmDeployView : UIView {
    [SerializeField]
    private UILabel lblTitle;
    [SerializeField]
    private UILabel lblTime;
    [SerializeField]
    private UIButton btnClose;
    [SerializeField]
    private UIButton btnDeploy;
    [SerializeField]
    private UISliderCombo slider;
    [SerializeField]
    private UILabel lblDeploy;
    public new PanelConfirmDeployVM viewModel {
      get { return (PanelConfirmDeployVM)base.viewModel; }
      set { base.viewModel = value; }
    }
    protected override void Start() {
      base.Start();
      Bind(lblTitle, viewModel, vm => vm.title, true);
      Bind(lblTime, viewModel, vm => vm.time, true);
      Bind(lblDeploy, viewModel, vm => vm.deployBtnText, true);
      Bind(btnClose, viewModel.Close, "07_sfx/sfx generic click");
      Bind(btnDeploy, viewModel.Deploy, "07_sfx/sfx generic click");
      Bind(slider, viewModel, vm => vm.val);
      // When max changes, the slider is set up again with the current min, max and val; the direct
      // call below applies the values present at Start.
      Bind(viewModel, vm => vm.max, UpdateSlider);
      UpdateSlider();
    }
    private void UpdateSlider() {
      slider.Setup(viewModel.min, viewModel.max, viewModel.val);
    }
  }
}
