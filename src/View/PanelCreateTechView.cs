/*
 * Technology creation panel that adds a level-progress bar to the shared PanelCreateView layout,
 * reading its view model as PanelCreateTechVM.
 */
using UnityEngine;
using ViewModel;

namespace View {
  [View("05_Prefabs/UI/Farm/panel create tech")]
  public class PanelCreateTechView : PanelCreateView {
    [SerializeField]
    private UISprite sptLevelProgress;
    public new PanelCreateTechVM viewModel {
      get { return (PanelCreateTechVM)base.viewModel; }
      set { base.viewModel = value; }
    }
    protected override void Start() {
      base.Start();
      Bind(viewModel, vm => vm.levelProgress, UpdateLevelProgress);
      UpdateLevelProgress();
    }
    /// <summary>
    /// levelProgress goes straight into NGUI's fill amount, so it should be a fraction from 0
    /// (empty) to 1 (full).
    /// </summary>
    private void UpdateLevelProgress() {
      sptLevelProgress.fillAmount = viewModel.levelProgress;
    }
  }
}
