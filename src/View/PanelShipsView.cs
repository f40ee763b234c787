/*
 * Shows the ships panel: a ships-built label, close and two tab buttons, a placeholder object
 * bound to empty, and a wrap grid of ship entries. Start binds all of these and fills the grid
 * once; later changes to shipEntrys rebuild it through the same method.
 */
namespace View {
    using System.Collections.Generic;
    using UnityEngine;
    using ViewModel;

    [ViewAttribute("05_Prefabs/UI/Farm/panel ships")]
    public class PanelShipsView : UIView {
        [SerializeField] private UILabel lblShipsBuilt;

        [SerializeField] private UIButton btnClose;
        [SerializeField] private UIButton btnTab2Troops;
        [SerializeField] private UIButton btnTab3Battleships;

        [SerializeField] private UIWrapContentMF grid;
        [SerializeField] private List<ShipEntryView> shipEntryViewList;
        [SerializeField] private GameObject emptyShip;

        // ================================================================================
        public new PanelShipsVM viewModel {
            get { return (PanelShipsVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        // ================================================================================
        protected override void Start(){
		    base.Start();

            // [Binding]
            Bind(btnClose, viewModel.Close, "07_sfx/sfx generic click");
            Bind(btnTab2Troops, viewModel.Tab2Troops, "07_sfx/sfx generic click");
            Bind(btnTab3Battleships, viewModel.Tab3Battleships, "07_sfx/sfx generic click");
            Bind(lblShipsBuilt, viewModel, vm => vm.shipsBuilt);
            Bind(viewModel, vm => vm.shipEntrys, UpdateShipEntries);
            // emptyShip follows the view model's empty flag, not the array length used for the
            // grid.
            Bind(emptyShip, viewModel, vm => vm.empty);

            UpdateShipEntries();
        }

        // ================================================================================
        private void UpdateShipEntries() {
            grid.onInitializeItem = UpdateBg;
            grid.minIndex = 0;
            // An empty array sets maxIndex to -1, so no slot is filled.
            grid.maxIndex = viewModel.shipEntrys.Length - 1;
            grid.ForceResetContent();
        }

        /// <summary>
        /// Refills the pooled ship entry in slot wrapIndex from shipEntrys[realIndex], skipping
        /// indices outside the grid range.
        /// </summary>
        private void UpdateBg(GameObject go, int wrapIndex, int realIndex) {
            if (realIndex >= grid.minIndex && realIndex <= grid.maxIndex) {
                shipEntryViewList[wrapIndex].viewModel.UpdateContent(viewModel.shipEntrys[realIndex]);
            }
        }
    }
}
