/*
 * Shows the smuggling panel. Labels for mission, cargo cash, score, cash, gems, action points and
 * time are bound to the view model. Buttons close, go, go instantly and abort. The Go and Abort
 * objects and a highlight are shown or hidden by view model flags, and a wrap grid holds the
 * reward icons. Start binds all of these, sets the reward grid's range once from thingIcons and
 * fades the panel in.
 */
namespace View {
    using System.Collections.Generic;
    using UnityEngine;
    using ViewModel;

    [ViewAttribute("05_Prefabs/UI/Farm/panel smuggling")]
    public class PanelSmugglingView : UIView {
        [SerializeField] private UILabel lblMission;
        [SerializeField] private UILabel lblCargo;
        [SerializeField] private UILabel lblScore;
        [SerializeField] private UILabel lblCash;
        [SerializeField] private UILabel lblInstantBuild;
        [SerializeField] private UILabel lblGem;
        [SerializeField] private UILabel lblBuild;
        [SerializeField] private UILabel lblAp;
        [SerializeField] private UILabel lblTime;

        [SerializeField] private UIButton btnClose;
        [SerializeField] private UIButton btnBuildInstant;
        [SerializeField] private UIButton btnGo;
        [SerializeField] private UIButton btnAbort;

        [SerializeField] private GameObject objGo;
        [SerializeField] private GameObject objAbort;

        [SerializeField] private UIWrapContentMF gridRewards;
        [SerializeField] private List<ThingIconView> thingIconViewList;

        [SerializeField] private GameObject objHighlight;

        // ================================================================================
        public new PanelSmugglingVM viewModel {
            get { return (PanelSmugglingVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        // ================================================================================
        protected override void Start(){
		    base.Start();

            // [Binding]
            Bind(lblMission, viewModel, vm => vm.mission);
            // The cargo label shows cashPerCargo.
            Bind(lblCargo, viewModel, vm => vm.cashPerCargo);
            Bind(lblScore, viewModel, vm => vm.score);
            Bind(lblCash, viewModel, vm => vm.cash);
            Bind(lblGem, viewModel, vm => vm.gem);
            Bind(lblAp, viewModel, vm => vm.ap);
            Bind(lblTime, viewModel, vm => vm.time);

            Bind(btnClose, viewModel.FadeOutNClose, "07_sfx/sfx generic cancel");
            Bind(btnBuildInstant, viewModel.GoInstant, "07_sfx/sfx generic click");
            Bind(btnGo, viewModel.Go, "07_sfx/sfx generic click");
            Bind(btnAbort, viewModel.Abort, "07_sfx/sfx generic click");

            // objGo and objAbort follow their own flags, separate from the buttons' click
            // bindings, so one can be hidden while the other shows.
            Bind(objGo, viewModel, vm => vm.enableGo);
            Bind(objAbort, viewModel, vm => vm.enableAbort);
            Bind(objHighlight, viewModel, vm => vm.highlight);
            
            gridRewards.onInitializeItem = UpdateThingIcon;
            gridRewards.minIndex = 0;
            // The range is set only here, from the array at start; a 3-icon array gives indices
            // 0..2.
            gridRewards.maxIndex = viewModel.thingIcons.Length - 1;

            AddFadeInToPanel(UIPanelFadeIn.Mode.FadeIn, 0.15f, 0.15f);
        }

        // ================================================================================
        private void UpdateThingIcon(GameObject go, int wrapIndex, int realIndex) {
            // Fills the pooled icon view in slot wrapIndex with thingIcons[realIndex]; slots
            // outside the range are left as they are.
            if (realIndex >= gridRewards.minIndex && realIndex <= gridRewards.maxIndex) {
                thingIconViewList[wrapIndex].viewModel.UpdateContent(viewModel.thingIcons[realIndex]);
            }
        }
    }
}
