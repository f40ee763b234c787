/*
 * Shared creation panel for buildable items, used as the base of the building and technology
 * panels. Start binds text, icon, progress and unlock state to PanelCreateVM and fills fixed
 * result slots once. It then parents the view model's requirement row views into a grid and picks
 * between the build/finish controls and the speed-up/cancel controls from inProgress. Result
 * slots, requirement rows and the in-progress choice are set only at Start; icon, progress, unlock
 * and highlight follow later view model changes.
 */
using UnityEngine;
using ViewModel;

namespace View {
  public class PanelCreateView : UIView {
    [SerializeField]
    private UILabel lblTitle;
    [SerializeField]
    private UILabel lblLevel;
    [SerializeField]
    private UILabel[] lblTitleResult;
    [SerializeField]
    private UILabel[] lblResult;
    [SerializeField]
    private UISprite[] sptIconResult;
    [SerializeField]
    private UILabel lblInstantBuild;
    [SerializeField]
    private UILabel lblGem;
    [SerializeField]
    private UILabel lblBuild;
    [SerializeField]
    private UILabel lblTime;
    [SerializeField]
    private UILabel lblProgress;
    [SerializeField]
    private UIButton btnClose;
    [SerializeField]
    private UIButton btnBuildInstant;
    [SerializeField]
    private UIButton btnBuild;
    [SerializeField]
    private UIButton btnSpeedUp;
    [SerializeField]
    private UIButton btnCancel;
    [SerializeField]
    private UISprite sptIcon;
    [SerializeField]
    private UISprite sptProgress;
    [SerializeField]
    private UIGrid gridReq;
    [SerializeField]
    private GameObject objSpeedUp;
    [SerializeField]
    private GameObject objCancel;
    [SerializeField]
    private GameObject objBuild;
    [SerializeField]
    private GameObject objFinish;
    [SerializeField]
    private GameObject objHighlight;
    [SerializeField]
    private UIAtlas atlasNew;
    /// <summary>
    /// When true, Start makes the icon pixel-perfect and then restores its original scale.
    /// </summary>
    [SerializeField]
    private bool pixelPerfectForIcon = true;

    public new PanelCreateVM viewModel {
      get { return (PanelCreateVM)base.viewModel; }
      set { base.viewModel = value; }
    }
    protected override void Start() {
      base.Start();
      Bind(lblTitle, viewModel, vm => vm.title, true);
      Bind(lblLevel, viewModel, vm => vm.level, true);
      Bind(lblInstantBuild, viewModel, vm => vm.instantBuild, true);
      Bind(lblGem, viewModel, vm => vm.gem, true);
      Bind(lblBuild, viewModel, vm => vm.build, true);
      Bind(lblTime, viewModel, vm => vm.time, true);
      Bind(lblProgress, viewModel, vm => vm.progressTime, true);
      Bind(viewModel, vm => vm.icon, UpdateIcon);
      // The loop runs over sptIconResult, so lblTitleResult and lblResult need at least as many
      // entries. Slots past the end of a view model array are cleared; for example, three slots
      // and two results leave slot 2 empty.
      for (int i = 0; i < sptIconResult.Length; i++) {
        if (viewModel.titleResult.Length > i) {
          lblTitleResult[i].text = viewModel.titleResult[i];
        } else {
          lblTitleResult[i].text = string.Empty;
        }
        if (viewModel.result.Length > i) {
          lblResult[i].text = viewModel.result[i];
        } else {
          lblResult[i].text = string.Empty;
        }
        if (viewModel.iconResult.Length > i) {
          sptIconResult[i].spriteName = viewModel.iconResult[i];
        } else {
          sptIconResult[i].spriteName = string.Empty;
        }
      }
      Bind(btnClose, viewModel.FadeOutNClose, "07_sfx/sfx generic cancel");
      Bind(btnBuildInstant, viewModel.BuildInstant, string.Empty);
      Bind(btnBuild, viewModel.Build, string.Empty);
      Bind(btnSpeedUp, viewModel.SpeedUp, "07_sfx/sfx generic click");
      Bind(btnCancel, viewModel.Cancel, "07_sfx/sfx generic cancel");
      Bind(viewModel, vm => vm.progress, UpdateProgress);
      Bind(viewModel, vm => vm.unlocked, UpdateUnlocked);
      Bind(objHighlight, viewModel, vm => vm.highlight);
      UpdateUnlocked();
      UpdateProgress();
      UpdateIcon();
      var scale = sptIcon.transform.localScale;
      if (pixelPerfectForIcon) {
        // this will make the scale = 1
        sptIcon.MakePixelPerfect();
      }
      // to make sure the size of icon is in the view is right,
      // we need to set it back to the old value
      sptIcon.transform.localScale = scale;
      // The grid stays inactive while the rows are re-parented and named by index ("0", "1", ...).
      // repositionNow then asks NGUI to lay them out, and the grid is shown again.
      gridReq.gameObject.SetActive(false);
      int counter = 0;
      foreach (var reqRow in viewModel.reqRowVms) {
        reqRow.view.transform.name = counter.ToString();
        Helpers.SetParent(reqRow.view.transform, gridReq.transform, true, true, true, false);
        NGUITools.AddChild(gridReq.gameObject, reqRow.view.transform);
        counter++;
      }
      gridReq.repositionNow = true;
      gridReq.gameObject.SetActive(true);
      // inProgress is read once here and is not bound: a running job shows speed-up and cancel,
      // otherwise build and finish are shown.
      if (!viewModel.inProgress) {
        objBuild.SetActive(true);
        objFinish.SetActive(true);
        objSpeedUp.SetActive(false);
        objCancel.SetActive(false);
      } else {
        objBuild.SetActive(false);
        objFinish.SetActive(false);
        objSpeedUp.SetActive(true);
        objCancel.SetActive(true);
      }
      AddFadeInToPanel(UIPanelFadeIn.Mode.FadeIn, 0.15f, 0.15f);
    }
    /// <summary>
    /// Keeps the current atlas when it has the sprite; otherwise it switches to atlasNew if one is
    /// assigned, and if none is, the sprite name is left unchanged. After a switch, later checks
    /// look in atlasNew.
    /// </summary>
    private void UpdateIcon() {
      var atlas = sptIcon.atlas;
      if (atlas.GetListOfSprites().Contains(viewModel.icon)) {
        sptIcon.spriteName = viewModel.icon;
      } else if (atlasNew != null) {
        sptIcon.atlas = atlasNew;
        sptIcon.spriteName = viewModel.icon;
      }
    }
    private void UpdateProgress() {
      sptProgress.fillAmount = viewModel.progress;
    }
    /// <summary>
    /// Only build, speed-up and instant build follow unlocked; close and cancel are not touched
    /// here.
    /// </summary>
    private void UpdateUnlocked() {
      btnBuild.isEnabled = viewModel.unlocked;
      btnSpeedUp.isEnabled = viewModel.unlocked;
      btnBuildInstant.isEnabled = viewModel.unlocked;
    }
  }
}
