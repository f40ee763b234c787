/*
 * Troop creation panel with a recycled grid of troop buttons, a detail area with a quantity
 * slider, resource labels with optional top-up buttons, and a progress area for a build already
 * running. Start binds every label, button and visibility flag to PanelCreateTroopVM. It registers
 * a callback for each value that needs more than a direct binding, then calls each callback once
 * so the state at Start is shown. Whether the build buttons are enabled depends on both val and
 * canBuild, which are handled by separate callbacks that write the same buttons.
 */
using System.Collections.Generic;
using UnityEngine;
using ViewModel;

namespace View {
  [View("05_Prefabs/UI/Farm/panel create troop")]
  public class PanelCreateTroopView : UIView {
    [SerializeField]
    private UILabel lblGem;
    [SerializeField]
    private UILabel lblTime;
    [SerializeField]
    private UILabel lblTitle;
    [SerializeField]
    private UILabel lblTotalTroops;
    [SerializeField]
    private UILabel lblDesc;
    [SerializeField]
    private UILabel lblMoney;
    [SerializeField]
    private UILabel lblRes1;
    [SerializeField]
    private UILabel lblRes2;
    [SerializeField]
    private UILabel lblRes3;
    [SerializeField]
    private UIButton btnDestroy;
    [SerializeField]
    private UIButton btnBuildInstant;
    [SerializeField]
    private UIButton btnBuild;
    [SerializeField]
    private UIButton btnClose;
    [SerializeField]
    private UIButton btnAddMoney;
    [SerializeField]
    private UIButton btnAddRes1;
    [SerializeField]
    private UIButton btnAddRes2;
    [SerializeField]
    private UIButton btnAddRes3;
    [SerializeField]
    private UIButton btnCancelSelection;
    [SerializeField]
    private UISliderCombo slider;
    [SerializeField]
    private GameObject panelDetail;
    [SerializeField]
    private UIGrid grid;
    [SerializeField]
    private UIWrapContentMF wrapContent;
    [SerializeField]
    private List<CreateTroopButtonView> troopBtnViewList;
    [SerializeField]
    private GameObject progress;
    [SerializeField]
    private UILabel lblProgressDesc;
    [SerializeField]
    private UILabel lblProgressTime;
    [SerializeField]
    private UISprite sptProgress;
    [SerializeField]
    private UIButton btnSpeedUpBuild;
    [SerializeField]
    private UIButton btnCancelBuild;
    [SerializeField]
    private GameObject objHighlight;
    [SerializeField]
    private GameObject objHideBuild;
    public new PanelCreateTroopVM viewModel {
      get { return (PanelCreateTroopVM)base.viewModel; }
      set { base.viewModel = value; }
    }
    protected override void Start() {
      base.Start();
      Bind(lblGem, viewModel, vm => vm.gem, true);
      Bind(lblTime, viewModel, vm => vm.time, true);
      Bind(lblTitle, viewModel, vm => vm.title, true);
      Bind(lblTotalTroops, viewModel, vm => vm.totalTroops, true);
      Bind(lblDesc, viewModel, vm => vm.desc, true);
      Bind(lblMoney, viewModel, vm => vm.money, true);
      Bind(lblRes1, viewModel, vm => vm.res1, true);
      Bind(lblRes2, viewModel, vm => vm.res2, true);
      Bind(lblRes3, viewModel, vm => vm.res3, true);
      Bind(btnDestroy, viewModel.Destroy, "07_sfx/sfx generic click");
      Bind(btnBuildInstant, viewModel.BuildInstant, string.Empty);
      Bind(btnBuild, viewModel.Build, string.Empty);
      Bind(btnClose, viewModel.FadeOutNClose, "07_sfx/sfx generic cancel");
      Bind(btnAddMoney, viewModel.AddMoney, "07_sfx/sfx generic click");
      Bind(btnAddRes1, viewModel.AddRes1, "07_sfx/sfx generic click");
      Bind(btnAddRes2, viewModel.AddRes2, "07_sfx/sfx generic click");
      Bind(btnAddRes3, viewModel.AddRes3, "07_sfx/sfx generic click");
      Bind(btnCancelSelection, viewModel.DeselectCfgHero, "07_sfx/sfx generic click");
      // Showing or hiding the detail panel also runs the slider setup again, so the slider picks
      // up the current max and val whenever the detail area changes.
      Bind(viewModel, vm => vm.displayDetail, UpdateDetailPanel);
      UpdateDetailPanel();
      Bind(progress.gameObject, viewModel, vm => vm.displayProgress);
      Bind(lblProgressDesc, viewModel, vm => vm.progressDesc, true);
      Bind(lblProgressTime, viewModel, vm => vm.progressTime, true);
      Bind(viewModel, vm => vm.progress, UpdateProgress);
      Bind(btnSpeedUpBuild, viewModel.SpeedUpBuild, "07_sfx/sfx generic click");
      Bind(btnCancelBuild, viewModel.CancelBuild, "07_sfx/sfx generic click");
      Bind(btnAddMoney.gameObject, viewModel, vm => vm.displayMoneyBtn);
      Bind(btnAddRes1.gameObject, viewModel, vm => vm.displayRes1Btn);
      Bind(btnAddRes2.gameObject, viewModel, vm => vm.displayRes2Btn);
      Bind(btnAddRes3.gameObject, viewModel, vm => vm.displayRes3Btn);
      Bind(objHighlight, viewModel, vm => vm.highlightCreateBtn);
      Bind(viewModel, vm => vm.val, UpdateButtons);
      Bind(viewModel, vm => vm.canDestroy, UpdateCanDestroy);
      Bind(viewModel, vm => vm.canBuild, UpdateCanBuild);
      // These direct calls run in order, so right after Start the build buttons follow canBuild
      // alone, since UpdateCanBuild runs after UpdateButtons.
      UpdateProgress();
      UpdateButtons();
      UpdateCanDestroy();
      UpdateCanBuild();
      Bind(slider, viewModel, vm => vm.val);
      // A change of max sets the slider up again from 0 to max at the current val.
      Bind(viewModel, vm => vm.max, UpdateSlider);
      UpdateSlider();
      // The wrap content asks UpdateBtnIcon to fill a pooled button whenever it shows a new item
      // index; with itemCount 0 the range becomes 0..-1 and no button is filled.
      wrapContent.onInitializeItem = UpdateBtnIcon;
      wrapContent.minIndex = 0;
      wrapContent.maxIndex = viewModel.itemCount - 1;
      AddFadeInToPanel(UIPanelFadeIn.Mode.FadeIn, 0.15f, 0.15f);
    }
    /// <summary>
    /// Writes both build buttons from canBuild alone, overwriting what UpdateButtons set from val.
    /// objHideBuild is active exactly when building is not allowed.
    /// </summary>
    private void UpdateCanBuild() {
      btnBuildInstant.isEnabled = viewModel.canBuild;
      btnBuild.isEnabled = viewModel.canBuild;
      objHideBuild.SetActive(!viewModel.canBuild);
    }
    /// <summary>
    /// wrapIndex selects the pooled CreateTroopButtonView and realIndex the entry in
    /// createTroopButtonVms. For example, with itemCount 10, realIndex 10 fails the upper check and
    /// that button is left as it was.
    /// </summary>
    private void UpdateBtnIcon(GameObject go, int wrapIndex, int realIndex) {
      var inRange = realIndex >= wrapContent.minIndex && !(realIndex > wrapContent.maxIndex);
      if (inRange) {
        troopBtnViewList[wrapIndex].viewModel.UpdateContent(viewModel.createTroopButtonVms[realIndex]);
      }
    }
    /// <summary>
    /// Unlike PanelConfirmDeployView, the lower bound here is fixed at 0 rather than read from the
    /// view model.
    /// </summary>
    private void UpdateSlider() {
      slider.Setup(0, viewModel.max, viewModel.val);
    }
    private void UpdateDetailPanel() {
      panelDetail.SetActive(viewModel.displayDetail);
      slider.Setup(0, viewModel.max, viewModel.val);
    }
    /// <summary>
    /// Both build actions need a positive quantity and permission to build: val 0 or canBuild false
    /// disables both buttons.
    /// </summary>
    private void UpdateButtons() {
      btnBuild.isEnabled = viewModel.val > 0 && viewModel.canBuild;
      btnBuildInstant.isEnabled = viewModel.val > 0 && viewModel.canBuild;
    }
    private void UpdateCanDestroy() {
      btnDestroy.isEnabled = viewModel.canDestroy;
    }
    /// <summary>
    /// progress is used as NGUI's fill amount, a fraction from 0 to 1.
    /// </summary>
    private void UpdateProgress() {
      sptProgress.fillAmount = viewModel.progress;
    }
  }
}
