/*
 * Building creation panel; all bindings and behavior come from PanelCreateView.Start.
 */
using UnityEngine;
using ViewModel;

namespace View {
  [View("05_Prefabs/UI/Farm/panel create bldg")]
  public class PanelCreateBldgView : PanelCreateView {
    protected override void Start() {
      base.Start();
    }
  }
}
