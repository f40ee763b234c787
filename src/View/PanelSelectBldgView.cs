/*
 * Shows a closable panel of buildings. Start moves each building description view from the view
 * model under a UIGrid, lays them out and fades the panel in.
 */
namespace View {
    using UnityEngine;
    using ViewModel;

    [ViewAttribute("05_Prefabs/UI/Farm/panel select bldg")]
    public class PanelSelectBldgView : UIView {
        [SerializeField] private UIButton btnClose;
        [SerializeField] private UIGrid grid;

        // ================================================================================
        public new PanelSelectBldgVM viewModel {
            get { return (PanelSelectBldgVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        // ================================================================================
        protected override void Start(){
		    base.Start();

            // [Binding]
            Bind(btnClose, viewModel.FadeOutNClose, "07_sfx/sfx generic cancel");

            // The grid is deactivated while views are reparented, then flagged to reposition and
            // reactivated so the entries are laid out together.
            grid.gameObject.SetActive(false);
            foreach(var bldg in viewModel.buildingDescVms) {
                Helpers.SetParent(bldg.view.transform, grid.transform);
            }
            grid.repositionNow = true;
            grid.gameObject.SetActive(true);

            AddFadeInToPanel(UIPanelFadeIn.Mode.FadeIn, 0.15f, 0.15f);
        }

        private void Update() {
        }
    }
}
