/*
 * Confirmation dialog that fades in, shows a bound message and sends close, ok, cancel and
 * checkbox clicks to PanelConfirmGemBldgVM. The close button goes through FadeOutNClose, while the
 * cancel button calls Close directly.
 */
using UnityEngine;
using ViewModel;

namespace View {
  [View("05_Prefabs/UI/Farm/panel confirm gem bldg")]
  public class PanelConfirmGemBldgView : UIView {
    [SerializeField]
    private UILabel lblMessage;
    [SerializeField]
    private UIButton btnClose;
    [SerializeField]
    private UIButton btnOk;
    [SerializeField]
    private UIButton checkbox;
    [SerializeField]
    private UIButton btnCancel;
    [SerializeField]
    private UIToggle toggle;
    public new PanelConfirmGemBldgVM viewModel {
      get { return (PanelConfirmGemBldgVM)base.viewModel; }
      set { base.viewModel = value; }
    }
    protected override void Start() {
      base.Start();
      Bind(lblMessage, viewModel, vm => vm.message, true);
      Bind(btnClose, viewModel.FadeOutNClose, "07_sfx/sfx generic cancel");
      Bind(btnOk, viewModel.Ok, "07_sfx/sfx generic cancel");
      Bind(checkbox, viewModel.Checkbox, "07_sfx/sfx generic click");
      Bind(btnCancel, viewModel.Close, "07_sfx/sfx generic cancel");
      // The toggle is only written from toggleEnabled here, and the checkbox button's clicks go to
      // vm.Checkbox. The direct call below shows the state present at Start.
      Bind(viewModel, vm => vm.toggleEnabled, UpdateToggle);
      UpdateToggle();
      AddFadeInToPanel(UIPanelFadeIn.Mode.FadeIn, 0.15f, 0.15f);
    }
    private void UpdateToggle() {
      toggle.value = viewModel.toggleEnabled;
    }
  }
}
