/*
 * Shows a scrolling list of modifier rows from PanelChooseModifiersVM, recycling a fixed set of
 * row views through the wrap-content grid. Start binds the close button and the no-item
 * placeholder, then sets the grid's index range from rowCount. After that, the grid calls
 * UpdateModifierRow whenever a pooled row has to show a different data index.
 */
using System.Collections.Generic;
using UnityEngine;
using ViewModel;

namespace View {
  [View("05_Prefabs/UI/Farm/panel choose modifiers")]
  public class PanelChooseModifiersView : UIView {
    [SerializeField]
    private UILabel lblTitle;
    [SerializeField]
    private UIButton btnClose;
    [SerializeField]
    private UIWrapContentMF grid;
    [SerializeField]
    private List<ModifierRowView> modifierRowViewList;
    [SerializeField]
    private GameObject objNoItem;
    public new PanelChooseModifiersVM viewModel {
      get { return (PanelChooseModifiersVM)base.viewModel; }
      set { base.viewModel = value; }
    }
    protected override void Start() {
      base.Start();
      Bind(btnClose, viewModel.Close, "07_sfx/sfx generic click");
      Bind(objNoItem, viewModel, vm => vm.noItem);
      grid.onInitializeItem = UpdateModifierRow;
      grid.minIndex = 0;
      grid.maxIndex = viewModel.rowCount - 1;
    }
    /// <summary>
    /// wrapIndex picks the pooled view and realIndex picks the data row. Indexes outside
    /// 0..rowCount-1 are skipped, so with rowCount 0 (maxIndex -1) no row is filled.
    /// </summary>
    private void UpdateModifierRow(GameObject go, int wrapIndex, int realIndex) {
      var inRange = realIndex >= grid.minIndex && !(realIndex > grid.maxIndex);
      if (inRange) {
        modifierRowViewList[wrapIndex].UpdateContent(viewModel.rowList[realIndex], realIndex);
      }
    }
  }
}
